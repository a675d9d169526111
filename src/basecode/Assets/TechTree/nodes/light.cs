using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Excel;
/// <summary>
/// One-level boolean node. buffAmount jumps from 0 to 2 when bought.
/// </summary>
public class light:abstractNode{
    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "light";
        isrootNode = false;
        base.Start();
        maxLevel = 1;
        soulPrice = 500;
        minesPrice = new float[] { 100,0,0,0,0};
        buffAmount = 0;
        isBoolean = true;
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();

    }
    public override void increaseLevel(){
        base.increaseLevel();
        // Assigned rather than added, so repeated calls still leave 2.
        buffAmount = 2;
    }    
    /// <summary>
    /// Returns 0 before purchase and 2 after.
    /// </summary>
    public override int getMiningAbility (){
        return (int)buffAmount;
    }

}
