using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Excel;
/// <summary>
/// Ten levels of 0.1 each, so mining efficiency is scaled by about 2 at max.
/// </summary>
public class infrastructure:abstractNode{
    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "infrastructure";
        isrootNode = false;
        // Values set after base.Start() override any it assigned.
        base.Start();
        maxLevel = 10;
        soulPrice = 500;
        minesPrice = new float[] { 200,200,0,0,0};
        buffAmount = 0;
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
    }
    /// <summary>
    /// Multiplicative. Stacked with the II and III nodes, each full node doubles again: 1 becomes
    /// about 8.
    /// </summary>
    public override float calculateMiningEfficiency (float efficiency){
        return efficiency*(1+buffAmount);
    }

}
