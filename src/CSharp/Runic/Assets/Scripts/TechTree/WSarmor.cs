/*
 * A repeatable tech tree node, up to 500 levels. Each purchase adds 1 to buffAmount, which
 * getBonusWSLevel returns as an integer.
 */
using UnityEngine;

public class WSarmor : abstractNode
{
    public void Start()
    {
        nodeID = "WSarmor";
        isrootNode = false;
        base.Start();
        maxLevel = 500;
        soulPrice = 20;
        levelUpAdder = 5;
        // Each level the soul price becomes (price + 5) * 1.03, so 20 becomes 25.75 after the
        // first purchase.
        levelUpMult = 1.03f;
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
        // The base call raises the price and level before the buff grows.
        base.increaseLevel();
        buffAmount++;
    }

    public override int getBonusWSLevel()
    {
        return (int)buffAmount;
    }
}
