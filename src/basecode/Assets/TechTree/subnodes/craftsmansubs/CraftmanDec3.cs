/*
 * Five-level sub-node shown with a minus sign and also priced in enemy shards. Its bonus adds 1
 * per level to slot 1 of the bonus stats array.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Excel;
public class CraftmanDec3:abstractNode{
    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "Craftman3";
        isrootNode = false;
        base.Start();
        maxLevel = 5;
        soulPrice = 300;
        minesPrice = new float[] { 100,0,0,0,0};
        buffAmount = 0;
        enemyShardPrice = 25;
        levelUpMult = 1.4f;
        buffSign = "-";
        
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();

    }
    public override void increaseLevel(){
        base.increaseLevel();
        buffAmount ++;
        // Levels 1 to 4 each add 100 to one more mine slot, so by level 4 slots 1 to 4 all cost
        // 100.
        if(level==1){
            minesPrice[1] += 100;
        }
        if(level==2){
            minesPrice[2] += 100;
        }
        if(level==3){
            minesPrice[3] += 100;
        }
        if(level==4){
            minesPrice[4] += 100;
        }
        lighten();
    }
    public override float[] calcBonusStats(float[] bonusStats){
        bonusStats[1] += buffAmount;
        return bonusStats;
    }

}
