/*
 * A one-time tech tree purchase costing 1500 souls and 600 of each of the first three mine types.
 * Once bought, it reports a mining ability of 4.
 */
using UnityEngine;

public class bright : abstractNode
{
    public void Start()
    {
        nodeID = "bright";
        isrootNode = false;
        base.Start();
        maxLevel = 1;
        soulPrice = 1500;
        minesPrice = new float[] { 600, 600, 600, 0, 0 };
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
        // Assigned rather than added, so the node reports either 0 or 4.
        buffAmount = 4;
    }

    public override int getMiningAbility()
    {
        return (int)buffAmount;
    }
}
