using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Excel;
/// <summary>
/// Five levels of 0.2 each add about 1.0 to runic upgrade haste at max level.
/// </summary>
public class ghost:abstractNode{
    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "ghost";
        isrootNode = false;
        // The prices and buff below are assigned after base.Start(), so they replace any values it
        // set.
        base.Start();
        maxLevel = 5;
        soulPrice = 800;
        levelUpMult = 1.5f;
        minesPrice = new float[] { 400,200,100,0,0};
        buffAmount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();

    }
    public override void increaseLevel(){
        base.increaseLevel();
        buffAmount += 0.2f;
    }
    /// <summary>
    /// Additive: a haste of 1 becomes about 2 at level 5.
    /// </summary>
    public override float calculateRunicUpgradeHaste (float haste){
        return haste+buffAmount;
    }

}
