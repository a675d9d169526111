/*
 * A repeatable tech tree node with a 150-level cap. Each purchase adds 1 to buffAmount, which
 * getBonusWSLevel reports as an integer.
 */
using UnityEngine;

public class WSattackspeed : abstractNode
{
    public void Start()
    {
        nodeID = "WSattackspeed";
        isrootNode = false;
        base.Start();
        maxLevel = 150;
        soulPrice = 10;
        levelUpAdder = 2;
        // The price grows faster than in the 500-level nodes: (10 + 2) * 1.1 gives 13.2 after the
        // first purchase.
        levelUpMult = 1.10f;
        minesPrice = new float[] { 0, 0, 0, 0, 0 };
        buffAmount = 0f;
    }

    // Update is called once per frame
    public void Update()
    {
        base.Update();
    }

    public override void increaseLevel()
    {
        base.increaseLevel();
        buffAmount++;
    }
    public override int getBonusWSLevel()
    {
        return (int)buffAmount;
    }
}
