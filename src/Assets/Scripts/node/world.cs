using UnityEngine;
using UnityEngine.UI;
public class world : abstractNode
{
    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "world";
        
        
        isrootNode = false;
        base.Start();
        maxLevel = 11;
        soulPrice = 1000;

        levelUpMult = 10;
        minesPrice = new float[] { 100,100,100,0,0 };
        buffAmount = 0;
    }
    private void Update()
    {
        base.Update();
    }
    /*
     * Overridden function to increase level, mostly to alter the prices.
     */
    public override void increaseLevel()
    {
        // This replaces base.increaseLevel entirely, so level is raised here.
        level++;
        soulPrice += levelUpAdder;
        // The soul price becomes (previous + levelUpAdder) × 10, with the adder applied first.
        soulPrice *= levelUpMult;
        for(int i = 0; i < minesPrice.Length; ++i)
        {
            // Doubling before the additions keeps the late slots in step: level 2 gives 400 in
            // slots 0 to 3, and level 4 gives 1600 in all five.
            minesPrice[i] *= 2;
        }
        if (level == 2)
        {
            minesPrice[3] += 400;
        }
        if (level == 4)
        {
            minesPrice[4] += 1600;
        }
        lighten();
        buffAmount++;
    }
    /*
     * Just returns how many extra runes the node unlocks, overridden because nodes unlock their runes differently.
     */
    public override int getExtraSlots()
    {
        // One extra slot per level, with the float buff truncated to int.
        return (int)buffAmount;
    }
}
