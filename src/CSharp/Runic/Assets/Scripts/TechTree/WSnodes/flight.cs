/*
 * A tech tree node of up to 99 levels that lowers the tick speed by 10 per level. It charges
 * souls, mines and time flasks, and it adds a new mine type to its price at levels 10, 20, 30 and
 * 40.
 */
using UnityEngine;

public class flight : abstractNode
{
    public void Start()
    {
        nodeID = "flight";
        isrootNode = false;
        base.Start();
        maxLevel = 99;
        soulPrice = 100;
        minesPrice = new float[] { 40, 0, 0, 0, 0 };
        timeFlaskPrice = 1;
        levelUpFlaskAdder = 1;
        levelUpMult = 1.1f;
        // The flask price becomes (price + 1) * 1.1, so 1 becomes 2.2 after the first purchase,
        // while souls go from 100 to 110.
        levelUpFlaskMult = 1.1f;
        buffAmount = 0f;

        buffSign = "- ";
    }
    // Update is called once per frame
    public void Update()
    {
        base.Update();
    }

    public override void increaseLevel()
    {
        buffAmount += 10;
        // These checks run before base.increaseLevel raises level, so they see the level being
        // left. Going from 10 to 11 adds 100 to mine 2, which is then multiplied by 1.1 in the
        // same call.
        if (level == 10)
        {
            minesPrice[1] += 100;
        }
        if (level == 20)
        {
            minesPrice[2] += 100;
        }
        if (level == 30)
        {
            minesPrice[3] += 100;
        }
        if (level == 40)
        {
            minesPrice[4] += 100;
        }
        base.increaseLevel();
    }

    public override float calcTickSpeed(float speed)
    {
        // At level 5 this subtracts 50 from the speed passed in.
        return speed-buffAmount;
    }
}
