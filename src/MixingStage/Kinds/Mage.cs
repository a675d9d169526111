/*
 * Mage kind that subtracts 2, 4 or 6 by level from entry 5 of the global stats array, editing the
 * passed array in place.
 */
using UnityEngine;
using TMPro;

public class Mage : abstractKind
{
    protected void Awake()
    {
        kindID = "Mage";
        xAmount = new float[] { 2f, 4, 6 };
        threshold = new int[] { 3, 6, 8 };
        base.Awake();
    }

    public override float[] calcGlobalStatsBonus(float[] stats)
    {
        if(kindLevel == 0)
        {
            return stats;
        }
        stats[5] -= xAmount[kindLevel - 1];
        return stats;
    }
}
