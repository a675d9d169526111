/*
 * Two-level sub-node also priced in enemy shards. Each level adds 1 to slot 1 of the bonus stats
 * array.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Excel;
public class BeastDec3:abstractNode{
    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "Beast3";
        isrootNode = false;
        base.Start();
        maxLevel = 2;
        soulPrice = 300;
        minesPrice = new float[] { 100,100,100,0,0};
        buffAmount = 0;
        enemyShardPrice = 25;
        levelUpMult = 10;
        
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();

    }
    public override void increaseLevel(){
        base.increaseLevel();
        buffAmount ++;
        // Both checks test level 1, so after the first upgrade mine slots 3 and 4 each rise from 0
        // to 1000.
        if(level==1){
            minesPrice[3] += 1000;
        }
        if(level==1){
            minesPrice[4] += 1000;
        }
        lighten();
    }
    public override float[] calcBonusStats(float[] bonusStats){
        bonusStats[1] += buffAmount;
        return bonusStats;
    }

}
