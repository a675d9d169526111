/*
 * A one-time tech tree purchase costing 1800 souls and 750 of each of the first four mine types.
 * Once bought, it reports a mining ability of 5.
 */
using UnityEngine;

public class arise: abstractNode
{
    public void Start()
    {
        nodeID = "arise";
        isrootNode = false;
        base.Start();
        maxLevel = 1;
        soulPrice = 1800;
        minesPrice = new float[] { 750, 750, 750, 750, 0 };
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
        // Assigned rather than added, so the reported ability is 5 after purchase and 0 before.
        buffAmount = 5;
    }

    public override int getMiningAbility()
    {
        return (int)buffAmount;
    }
}
