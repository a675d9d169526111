using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Excel;
/// <summary>
/// One level, adding 1 to bonusStats[1].
/// </summary>
public class responsibility:abstractNode{
    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "responsibility";
        isrootNode = false;
        // Prices and buff after base.Start() override any values it set.
        base.Start();
        maxLevel = 1;
        soulPrice = 300;
        minesPrice = new float[] { 100,0,0,0,0};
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
    /// Changes the caller's array in place. It stacks with other index 1 writers.
    /// </summary>
    public override float[] calcBonusStats(float[] bonusStats){
        bonusStats[1] += buffAmount;
        return bonusStats;
    }

}
