/*
 * A tech tree node of up to three levels, each adding 10 to the starting cash returned by
 * calculateStartingCash.
 */
using UnityEngine;

public class climb: abstractNode
{
    public void Start()
    {
        nodeID = "climb";
        isrootNode = false;
        base.Start();
        maxLevel = 3;
        soulPrice = 400;
        minesPrice = new float[] { 200, 100, 0, 0, 0 };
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
        buffAmount += 10;
        // The player's starting cash is recalculated right after the buff grows, so it includes
        // this level. At level 2 the node adds 20.
        techtreemanager.player.calculateStartingCash();
    }

    public override float calculateStartingCash(float startingCash)
    {
        return startingCash + buffAmount;
    }
}
