using UnityEngine;
using UnityEngine.UI;
using TMPro;
/// <summary>
/// Five levels, each adding 10 to starting cash, for up to 50.
/// </summary>
public class origin:abstractNode{
    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "origin";
        isrootNode = false;
        base.Start();
        maxLevel = 5;
        soulPrice = 60;
        minesPrice = new float[] {20,0,0,0,0};
        
        
        buffAmount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();

    }
    public override void increaseLevel(){
        base.increaseLevel();
        buffAmount += 10;
        // Runs after buffAmount is raised, so the recalculation can read the new amount.
        techtreemanager.player.calculateStartingCash();
    }

    /// <summary>
    /// Additive: starting cash 100 becomes 150 at level 5.
    /// </summary>
    public override float calculateStartingCash (float startingCash){
        return startingCash+buffAmount;
    }
 
    
}
