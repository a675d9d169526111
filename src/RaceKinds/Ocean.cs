/*
 * Ocean race kind that, above level 0, grants the "Tidal Call" ability bonus with the related
 * node's Y amount and a multiplier of 1 plus its X amount; level 0 gets null.
 */
using UnityEngine;
using TMPro;
public class Ocean : abstractKind
{
    protected void Awake()
    {
        yAmount = new float[] { 1f, 2f, 3f };
        kindtype = kindType.raceKind;
        kindID = "Ocean";
        threshold = new int[] { 2, 4, 6 };
        base.Awake();
    }
    public override AbilityBonusData getCorrespondingAbilityData()
    {
        if (kindLevel > 0)
        {
            return new AbilityBonusData("Tidal Call", kindLevel, relatedKindNode.getYAmount(), 1 + relatedKindNode.getXAmount(), 0);
        }
        return null;
    }
}
