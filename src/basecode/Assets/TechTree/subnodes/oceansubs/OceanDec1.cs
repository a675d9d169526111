/*
 * Ten-level sub-node also priced in enemy shards. Each level adds 0.1 to slot 1 of the bonus stats
 * array, and levels two, four, six and eight each raise one more mine price.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Excel;
public class OceanDec1:abstractNode{
    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "Ocean1";
        isrootNode = false;
        base.Start();
        maxLevel = 10;
        soulPrice = 300;
        minesPrice = new float[] { 100,0,0,0,0};
        buffAmount = 0;
        enemyShardPrice = 25;
        isPercentage = true;
        
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();

    }
    public override void increaseLevel(){
        base.increaseLevel();
        buffAmount += 0.1f;
        // Checked after base.increaseLevel, so reaching level 2 lifts mine slot 1 from 0 to 100,
        // level 4 does the same for slot 2, and so on.
        if(level==2){
            minesPrice[1] += 100;
        }
        if(level==4){
            minesPrice[2] += 100;
        }
        if(level==6){
            minesPrice[3] += 100;
        }
        if(level==8){
            minesPrice[4] += 100;
        }
        lighten();
    }
    public override float[] calcBonusStats(float[] bonusStats){
        bonusStats[1] += buffAmount;
        return bonusStats;
    }

}
