/*
 * Dragon race kind that, above level 0, grants the "Golden Board" ability bonus with the related
 * node's Y amount and a multiplier of 1 plus its X amount. It returns null at level 0.
 */
using UnityEngine;
using TMPro;
public class Dragon : abstractKind
{
    protected void Awake()
    {
        yAmount = new float[]{ 1f, 2f, 3f };
        kindtype = kindType.raceKind;
        kindID = "Dragon";
        threshold = new int[] { 2, 4, 5 };
        base.Awake();
    }
    public override AbilityBonusData getCorrespondingAbilityData()
    {
        if (kindLevel > 0)
        {
            return new AbilityBonusData("Golden Board", kindLevel, relatedKindNode.getYAmount(), 1 + relatedKindNode.getXAmount(), 0);
        }
        return null;
    }
}
