// what a race kind grants its ability: the ability's key, the kind's level and the amounts of its node
public class AbilityBonusData
{
    public string abilityKey;
    public int kindLevel;
    public float yAmount;
    public float multiplier;
    public int extraCount;

    public AbilityBonusData(string abilityName, int kindLevel, float yAmount, float multiplier, int extraCount)
    {
        this.abilityKey = abilityName;
        this.kindLevel = kindLevel;
        this.yAmount = yAmount;
        this.multiplier = multiplier;
        this.extraCount = extraCount;
    }
}
