/// <summary>
/// Backpack compares SkillProprety.skillType (a SkillType) with ESkillType.None, so this holds
/// SkillType constants rather than being an enum of its own.
/// </summary>
public static class ESkillType
{
    public const SkillType None = SkillType.None;
}
