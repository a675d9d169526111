using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Excel;
/// <summary>
/// The buff starts at 1 and is multiplied by 10 per level: 1, 10, 100 at max level 2.
/// </summary>
public class knowledge:abstractNode{
    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "knowledge";
        isrootNode = false;
        base.Start();
        maxLevel = 2;
        soulPrice = 500;
        levelUpMult = 2f;
        minesPrice = new float[] { 100,100,100,0,0};
        // Must start at 1, not 0, or the multiplications below stay at 0.
        buffAmount = 1;
        buffSign = "x ";
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();

    }
    public override void increaseLevel(){
        base.increaseLevel();
        buffAmount *= 10;
    }
    /// <summary>
    /// Multiplicative. A readAbility of 2 becomes 200 at level 2.
    /// </summary>
    public override float calcReadAbility (float readAbility){
        return readAbility*buffAmount;
    }

}
