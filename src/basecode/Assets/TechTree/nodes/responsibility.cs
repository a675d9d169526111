using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Excel;
public class responsibility:abstractNode{
    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "responsibility";
        isrootNode = false;
        base.Start();
        maxLevel = 1;
        soulPrice = 300;
        float[] newMinesPrice = { 100,0,0,0,0} ;
        minesPrice = newMinesPrice;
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
    public override float[] calcBonusStats(float[] bonusStats){
        bonusStats[1] += buffAmount;
        return bonusStats;
    }

}
