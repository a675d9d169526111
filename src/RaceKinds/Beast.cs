/*
 * Beast race kind that, above level 0, grants the "Flashing Orb" bonus with a multiplier of 1 plus
 * the related X amount and the related Y amount cut to an int. Without a related node it uses 1
 * and 0; at level 0 it returns null.
 */
using UnityEngine;

public class Beast : abstractKind
{
    protected void Awake()
    {
        kindtype = kindType.raceKind;
        kindID = "Beast";
        yAmount = new float[] { 1f, 2f, 3f, 4f };
        threshold = new int[] { 2,3,4,5};
        base.Awake();
    }
    public override AbilityBonusData getCorrespondingAbilityData()
    {
        if (kindLevel > 0)
        {   if(relatedKindNode == null)
            {
                return new AbilityBonusData("Flashing Orb", kindLevel, 0, 1f, 0);
            }
            return new AbilityBonusData("Flashing Orb", kindLevel, 0, 1 + relatedKindNode.getXAmount(), (int)relatedKindNode.getYAmount());
        }
        return null;
    }
}
