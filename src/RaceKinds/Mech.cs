/*
 * Mech race kind that, above level 0, grants the "Battle Front" ability bonus with the related
 * node's Y amount and 1 plus its X amount.
 */
using UnityEngine;
using TMPro;
public class Mech : abstractKind
{
    protected void Awake()
    {
        yAmount = new float[]{ 1f, 2f, 3f };
        kindtype = kindType.raceKind;
        kindID = "Mech";
        threshold = new int[] { 3, 5, 7 };
        base.Awake();
    }
    public override AbilityBonusData getCorrespondingAbilityData()
    {
        if (kindLevel > 0)
        {
            // Without a related node, the bonus falls back to 0 and a multiplier of 1.
            if(relatedKindNode == null)
            {
                return new AbilityBonusData("Battle Front", kindLevel, 0, 1, 0);
            }
            return new AbilityBonusData("Battle Front", kindLevel, relatedKindNode.getYAmount(), 1 + relatedKindNode.getXAmount(), 0);
        }
        return null;
    }
}
