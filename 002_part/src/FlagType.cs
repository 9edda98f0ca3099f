public enum FlagType
{
    Airship
}
