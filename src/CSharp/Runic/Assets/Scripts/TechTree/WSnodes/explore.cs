/*
 * A two-level tech tree node. Each level adds 0.05 to the first slot of the stats multiplier array
 * in calcStatsMult.
 */
using UnityEngine;

public class explore : abstractNode
{
    public void Start()
    {
        nodeID = "explore";
        isrootNode = false;
        base.Start();
        maxLevel = 2;
        soulPrice = 160;
        minesPrice = new float[] { 40, 0, 0, 0, 0 };
        buffAmount = 0f;
        isPercentage = true;
        // With no adder, each purchase doubles the prices: souls go from 160 to 320 and mine 1
        // from 40 to 80.
        levelUpMult = 2;
    }

    // Update is called once per frame
    public void Update()
    {
        base.Update();
    }

    public override void increaseLevel()
    {
        base.increaseLevel();
        buffAmount += 0.05f;
    }

    public override float[] calcStatsMult(float[] statsMult)
    {
        // The array is changed in place and returned. At level 2 slot 0 is raised by 0.10.
        statsMult[0] += buffAmount;
        return statsMult;
    }
}
