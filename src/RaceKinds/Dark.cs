/*
 * Dark race kind that can cancel incoming hits by chance and grants the "Spacial Curse" ability
 * bonus from its related kind node.
 */
using UnityEngine;

public class Dark : abstractKind
{
    protected void Awake()
    {
        kindtype = kindType.raceKind;
        kindID = "Dark";
        threshold = new int[] { 2, 4, 5 };
        yAmount = new float[] { 1f, 2f, 3f};
        base.Awake();
    }
    public override float calculateDamageTaken(float amount)
    {
        if (kindLevel == 0)
        {
            return amount;
        }
        // xAmount is read as a percent chance: with an entry of 25, a roll below 25 in the range 0
        // to 100 makes the hit deal 0.
        if (Random.Range(0f, 100f) <  xAmount[kindLevel - 1])
        {
            return 0;
        }
        return amount;
    }
    public override AbilityBonusData getCorrespondingAbilityData()
    {
        if (kindLevel > 0)
        {   if(relatedKindNode == null)
            {
                return new AbilityBonusData("Spacial Curse", kindLevel, 0, 0, 0);
            }
            // The related Y and X amounts are passed as they are, with no 1 + offset; without a
            // related node both are 0.
            return new AbilityBonusData("Spacial Curse", kindLevel, relatedKindNode.getYAmount(), relatedKindNode.getXAmount(), 0);
        }
        return null;
    }
}
