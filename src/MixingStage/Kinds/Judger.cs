/*
 * Judger kind that adds a flat amount to entry 2 of the global stats array; level 3 adds
 * xAmount[2] = 400, and level 0 leaves the array unchanged.
 */
using UnityEngine;
using TMPro;
public class Judger: abstractKind
{
    protected void Awake()
    {
        kindID = "Judger";
        xAmount = new float[] { 100, 200, 400, 800 };
        threshold = new int[] { 2, 3, 4 ,5};
        base.Awake();
    }
    public override float[] calcGlobalStatsBonus(float[] stats)
    {
        if (kindLevel == 0)
        {
            return stats;
        }
        stats[2] += xAmount[kindLevel - 1];
        return stats;
    }
}
