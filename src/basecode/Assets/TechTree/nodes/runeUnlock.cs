using UnityEngine;
using UnityEngine.UI;
using TMPro;
/// <summary>
/// One-level boolean node. buffAmount goes from 0 to 1 on purchase.
/// </summary>
public class runeUnlock:abstractNode{
    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "delve";
        isrootNode = false;
        base.Start();
        maxLevel = 1;
        soulPrice = 1000;
        minesPrice = new float[] { 100,100,100,0,0};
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
        // Assigned, not added, so repeated calls still leave 1.
        buffAmount = 1;
    }    
}
