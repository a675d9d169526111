// indices into skill.statsBonus
public enum sbm
{
    atk = 0,
    armor = 1,
    health = 2,
    range = 3,
    attackSpeed = 4
}
