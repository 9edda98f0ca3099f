/// <summary>
/// An equipment skill. A new SkillProprety holds None, which Backpack and HumanProperty skip.
/// </summary>
public enum SkillType
{
    None,
    Null,
    Poison,
    Ice
}
