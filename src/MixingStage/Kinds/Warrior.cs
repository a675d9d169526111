/*
 * Warrior kind that gives stat 1 both a flat bonus and a multiplier by level, and returns the
 * neutral 0 and 1 for other stats or at level 0.
 */
using UnityEngine;
using TMPro;
public class Warrior : abstractKind
{
    protected void Awake()
    {
        kindID = "Warrior";
        xAmount = new float[] { 3, 6, 12 };
        yAmount = new float[] { 0.3f, 0.45f, 0.6f };
        yDescriptionMult = 100;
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
        if (kindLevel == 0)
        {
            return 0;
        }
        if (statIndex == 1)
        {
            // Level 2 adds 6 here, and getStatsMult returns 1 + 0.45 = 1.45 for the same stat; how
            // the two combine is up to the caller.
            return xAmount[kindLevel - 1];
        }
        return 0;
    }
    public override float getStatsMult(int statIndex)
    {
        if (kindLevel == 0)
        {
            return 1;
        }
        if (statIndex == 1)
        {
            return 1 + yAmount[kindLevel - 1];
        }
        return 1;
    }
}
