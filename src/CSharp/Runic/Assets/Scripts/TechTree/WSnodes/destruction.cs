/*
 * A one-time tech tree purchase of 300 souls and 100 and 50 of the first two mine types that sets
 * buffAmount to 1. It overrides no calculation hook.
 */
using UnityEngine;

public class destruction : abstractNode
{
    public void Start()
    {
        nodeID = "destruction";
        isrootNode = false;
        base.Start();
        maxLevel = 1;
        soulPrice = 300;
        minesPrice = new float[] { 100, 50, 0, 0, 0 };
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
        // Assigned rather than added, so buffAmount stays at 1 once bought.
        buffAmount = 1;
    }
}
