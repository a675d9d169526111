using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Excel;
/// <summary>
/// Ten levels of 0.1. It multiplies mining efficiency by up to about 2.
/// </summary>
public class infrastructureIII:abstractNode{
    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "infrastructureIII";
        isrootNode = false;
        // Fields after base.Start() overwrite anything it set there.
        base.Start();
        maxLevel = 10;
        soulPrice = 800;
        minesPrice = new float[] { 400,400,400,400,0};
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
    /// Compounds with the other efficiency factors. Efficiency 3 at max level gives about 6.
    /// </summary>
    public override float calculateMiningEfficiency (float efficiency){
        return efficiency*(1+buffAmount);
    }

}
