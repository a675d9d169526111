using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Excel;
/// <summary>
/// Five levels, each adding 1 to the spoils rate, for up to 5.
/// </summary>
public class recycle:abstractNode{
    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "recycle";
        isrootNode = false;
        // Values after base.Start() replace whatever it assigned.
        base.Start();
        maxLevel = 5;
        soulPrice = 600;
        levelUpMult = 2;
        minesPrice = new float[] { 300,150,0,0,0};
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
    /// Additive: a rate of 2 becomes 7 at max level.
    /// </summary>
    public override float calculateSpoilsRate(float rate){
        return rate+buffAmount;
    }

}
