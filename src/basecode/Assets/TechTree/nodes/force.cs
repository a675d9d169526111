/*
 * Levelled tech-tree node whose bonus is added to slot 0 of the stats multiplier array. Its prices
 * and limits are set in Start after base.Start has run.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Excel;
public class force:abstractNode{
    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "force";
        isrootNode = false;
        base.Start();
        maxLevel = 2;
        soulPrice = 2000;
        minesPrice = new float[] {1000,1000,1000,1000,1000};
        buffAmount = 0;
        isPercentage = true;
        levelUpMult = 2;
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();

    }
    public override void increaseLevel(){
        base.increaseLevel();
        // Grows by 0.04 per level, so both levels together give 0.08.
        buffAmount += 0.04f;
    }
    public override float[] calcStatsMult(float[] statsMult){
        // Adds in place and returns the same array, so the caller's array changes too.
        statsMult[0] += buffAmount;
        return statsMult;
    }

}
