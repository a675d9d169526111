using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Excel;
/// <summary>
/// Ten levels of 0.1, scaling mining efficiency by up to about 2.
/// </summary>
public class infrastructureII:abstractNode{
    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "infrastructureII";
        isrootNode = false;
        // Prices and buff are assigned after base.Start(), so they replace its values.
        base.Start();
        maxLevel = 10;
        soulPrice = 750;
        minesPrice = new float[] { 300,300,300,0,0};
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
    /// Multiplies rather than adds, so its effect compounds with the other infrastructure nodes'
    /// factors.
    /// </summary>
    public override float calculateMiningEfficiency (float efficiency){
        return efficiency*(1+buffAmount);
    }

}
