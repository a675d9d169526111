/*
 * Marksman kind that adds a flat bonus to stat 3 and a multiplier to stat 0. It returns the
 * neutral 0 and 1 for any other stat or at level 0.
 */
using UnityEngine;
using TMPro;
public class Marksman : abstractKind
{
    protected void Awake()
    {
        kindID = "Marksman";
        yAmount = new float[] { 0.3f, 0.6f, 1f };
        xAmount = new float[] { 0.4f, 0.8f, 1.2f };
        threshold = new int[] { 3, 5, 7 };
        xDescriptionMult = 100;
        base.Awake();
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override float getStatsBonus(int statIndex)
    {
        if(kindLevel == 0)
        {
            return 0;
        }
        if(statIndex == 3)
        {
            return yAmount[kindLevel - 1];
        }
        return 0;
    }
    public override float getStatsMult(int statIndex)
    {
        if (kindLevel == 0)
        {
            return 1;
        }
        if (statIndex == 0)
        {
            // Level 3 gives 1 + 1.2 = 2.2 for stat 0, while getStatsBonus adds 1 to stat 3.
            return 1 + xAmount[kindLevel - 1];
        }
        return 1;
    }
}
