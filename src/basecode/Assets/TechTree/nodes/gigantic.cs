using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Excel;
/// <summary>
/// Two levels, each adding 1 to bonusStats[1], for a total of 2.
/// </summary>
public class gigantic:abstractNode{
    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "gigantic";
        isrootNode = false;
        // Values assigned after base.Start() override whatever it left in these fields.
        base.Start();
        maxLevel = 2;
        soulPrice = 1200;
        minesPrice = new float[] { 500,500,500,500,0};
        buffAmount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();

    }
    public override void increaseLevel(){
        base.increaseLevel();
        buffAmount ++;
    }
    /// <summary>
    /// Changes the caller's array in place. Other nodes adding to index 1 stack with this.
    /// </summary>
    public override float[] calcBonusStats(float[] bonusStats){
        bonusStats[1] += buffAmount;
        return bonusStats;
    }

}
