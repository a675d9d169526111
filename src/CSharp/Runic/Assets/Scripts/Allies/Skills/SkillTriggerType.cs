/// <summary>
/// Tells an active skill, which regenMana fills with mana, from a passive one, which it skips.
/// </summary>
public enum SkillTriggerType
{
    active,
    passive
}
