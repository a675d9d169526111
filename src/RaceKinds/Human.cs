/*
 * Human race kind that, above level 0, grants the "Golden Finger" ability bonus with the related
 * node's Y amount and 1 plus its X amount, and returns null at level 0.
 */
using UnityEngine;
using TMPro;
public class Human : abstractKind
{
    protected void Awake()
    {
        yAmount = new float[] { 1f, 2f, 3f };
        kindtype = kindType.raceKind;
        kindID = "Human";
        base.Awake();
    }
    public override AbilityBonusData getCorrespondingAbilityData()
    {
        if (kindLevel > 0)
        {
            return new AbilityBonusData("Golden Finger", kindLevel, relatedKindNode.getYAmount(), 1 + relatedKindNode.getXAmount(), 0);
        }
        return null;
    }
}
