using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Excel;
/// <summary>
/// Three levels, each adding one spoils level.
/// </summary>
public class greed:abstractNode{
    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "greed";
        isrootNode = false;
        // The prices and buff are set after base.Start(), so these values win.
        base.Start();
        maxLevel = 3;
        soulPrice = 800;
        levelUpMult = 1.5f;
        minesPrice = new float[] { 500,300,0,0,0};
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
    /// buffAmount only grows by whole steps, so the int cast drops nothing. Spoils level 2 becomes
    /// 5 at max.
    /// </summary>
    public override int calculateSpoilsLevel (int level){
        return level+ ((int)buffAmount);
    }

}
