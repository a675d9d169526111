/*
 * A one-time tech tree purchase costing 1000 souls and 300 of each of the first two mine types.
 * Once bought, it reports a mining ability of 3.
 */
using UnityEngine;

public class astral : abstractNode
{
    public void Start()
    {
        nodeID = "astral";
        isrootNode = false;
        base.Start();
        maxLevel = 1;
        soulPrice = 1000;
        minesPrice = new float[] { 300, 300, 0, 0, 0 };
        buffAmount = 0f;
        isBoolean = true;
    }

    // Update is called once per frame
    public void Update()
    {
        base.Update();
    }

    public override void increaseLevel()
    {
        base.increaseLevel();
        // Assigned rather than added, so the node reports either 0 or 3.
        buffAmount = 3;
    }

    public override int getMiningAbility()
    {
        return (int)buffAmount;
    }
}
