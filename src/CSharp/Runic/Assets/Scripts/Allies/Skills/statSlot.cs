// indices into skill.statsBonus and skill.statsMult
public enum statSlot
{
    /// <summary>
    /// Same order as the stats array in runic.resetBaseStats, which adds mana at index 5.
    /// </summary>
    atk = 0,
    armor = 1,
    health = 2,
    range = 3,
    attackSpeed = 4
}
