using UnityEngine;
using UnityEngine.UI;
public class TranscendenceDec3 : abstractNode
{
    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "Transcendence3";
        
        
        isrootNode = false;
        base.Start();
        // There is only one level. buffAmount goes from 0 to 5, and minesPrice stays fixed because
        // increaseLevel never touches it.
        maxLevel = 1;
        soulPrice = 2000;
        minesPrice = new float[] { 1200,1200,1200,1000,0 };
        buffAmount = 0;
        enemyShardPrice = 25;
        levelUpMult = 1.4f;
        buffSign = "=";
    }
    private void Update()
    {
        base.Update();
    }
    /*
     * description: increase level, increase how much the node boosts.
     */
    public override void increaseLevel()
    {
        base.increaseLevel();
        buffAmount += 5;
        lighten();
    }
    public override float[] calcBonusStats(float[] bonusStats)
    {
        // Adds into slot 1 of the caller's array.
        bonusStats[1] += buffAmount;
        return bonusStats;
    }
}
