/*
 * Levelled tech-tree node whose bonus is added to slot 2 of the stats multiplier array. Its prices
 * and limits are set in Start after base.Start has run.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Excel;
public class growth:abstractNode{
    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "growth";
        isrootNode = false;
        base.Start();
        maxLevel = 3;
        soulPrice = 500;
        minesPrice = new float[] { 200,200,0,0,0};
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
        // Three levels at 0.04 each add up to about 0.12.
        buffAmount += 0.04f;
    }
    public override float[] calcStatsMult(float[] statsMult){
        
        statsMult[2] += buffAmount;
        return statsMult;
    }

}
