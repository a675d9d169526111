// the names are data keys (texts, "spoilImages/" sprites); crystal1-crystal5 are the crystals' second names
public enum spoilKind
{
    soul = 0,
    mine1 = 1,
    mine2 = 2,
    mine3 = 3,
    mine4 = 4,
    mine5 = 5,
    gem = 6,
    runeEnergy = 7,
    enemyShard = 8,
    timeFlask = 9,
    flameCrystal = 10,
    frostCrystal = 11,
    stormCrystal = 12,
    lifeCrystal = 13,
    rockCrystal = 14,
    crystal1 = 10,
    crystal2 = 11,
    crystal3 = 12,
    crystal4 = 13,
    crystal5 = 14
}
