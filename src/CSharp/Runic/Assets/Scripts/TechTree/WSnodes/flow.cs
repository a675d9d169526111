using UnityEngine;

public class flow : abstractNode
{
    public void Start()
    {
        nodeID = "flow";
        isrootNode = false;
        base.Start();
        maxLevel = 1;
        soulPrice = 365;
        minesPrice = new float[] { 60, 24, 0, 0, 0 };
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
        // Bought once. buffAmount is 0 until bought and 1 after.
        buffAmount = 1;
    }
}
