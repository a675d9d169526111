/*
 * Tech-tree node capped at 99 levels that also costs time flasks. Each level adds 0.02 to slot 0
 * of the stats multiplier array. At levels 10, 20, 30 and 40 it raises mine slots 1 to 4 by 50
 * each, one slot at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Excel;
public class refine:abstractNode{
    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "refine";
        isrootNode = false;
        base.Start();
        maxLevel = 99;
        soulPrice = 50;
        timeFlaskPrice = 1;
        levelUpFlaskAdder = 1;
        levelUpMult = 1.1f;
        levelUpFlaskMult = 1.1f;
        minesPrice = new float[] {20,0,0,0,0};
        buffAmount = 0;
        isPercentage = true;
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();

    }
    public override void increaseLevel(){
        buffAmount += 0.02f;
        // Checked before base.increaseLevel, so this sees the level held before the current
        // upgrade.
        if(level==10){
          minesPrice[1] = minesPrice[1]+50;
        }
        if(level==20){
             minesPrice[2] = minesPrice[2]+50;
        }
        if(level==30){
             minesPrice[3] = minesPrice[3]+50;
        }
        if(level==40){
             minesPrice[4] = minesPrice[4]+50;
        }
        base.increaseLevel();
   
    }
    public override float[] calcStatsMult(float[] statsMult){
        statsMult[0] += buffAmount;
        return statsMult;
    }

}
