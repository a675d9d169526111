/*
 * Single-level tech-tree node that lowers the base rune level by its bonus. Buying it resets the
 * player and recalculates each owned rune's level.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Excel;
public class relax:abstractNode{
    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "relax";
        isrootNode = false;
        base.Start();
        maxLevel = 1;
        soulPrice = 5000;
        levelUpMult = 2;
        minesPrice = new float[] { 1000,1000,1000,0,0};
        buffAmount = 0;
        buffSign = "- ";
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();

    }
    public override void increaseLevel(){
        // Raised before the reset and rune recalculation, so any read of calcRuneLevelBase during
        // them returns the lowered base.
        buffAmount ++;
        var player = techtreemanager.player;
        player.reInitializePlayer(false);
        foreach (runeData rune in player.ownedRunes){
            rune.calcLevel();
        }

        base.increaseLevel();
    }
    public override int calcRuneLevelBase(int runeLevelBase){
        return runeLevelBase-(int)buffAmount;
    }
    
}
