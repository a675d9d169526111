using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;


/*
 * Description: This is a super simple class, but is important in that it is what stores the info from the player save and inserts it back into the tech tree levels.
 * lo and behold, a miracle that the save is just like this. This is the manager class for the particular tech tree node instance in a scene, not the actual progression
 * of the tech tree.
 */
public class techtreeManager : MonoBehaviour
{
    // Start is called before the first frame update
   
    public List<abstractNode> allNodes = new List<abstractNode>();
    public playerManager player;
    /// <summary>
    /// runeUnlocked, timeFlaskUnlocked and shardsUnlocked dereference these, so each must be
    /// assigned before those calls.
    /// </summary>
    public abstractNode runeUnlockedNode; // Reference to the techtree runic soul unlock node
    public abstractNode timeFlaskUnlockedNode; // Reference to the time flask unlock node
    public abstractNode shardsUnlockedNode; // Reference to the shadow shard unlock node
    
    public void Start()
    {
        techTreeDisplay.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public GameObject techTreeDisplay;
    public abstractNode selectedNode;
    public void selectNode(abstractNode node)
    {
        techTreeDisplay.SetActive(true);
        techTreeDisplay.GetComponent<nodeDisplayManager>().updateDisplay(node);
        selectedNode = node;
    }
    /*
     * description: This unselects the displayed node in the actual display if the node can be unselected, and it clears the node display information
     */
    public void unSelectNode(abstractNode node)
    {
        // Only the currently selected node closes the display; unselecting any other node leaves
        // it open.
        if (selectedNode != null && selectedNode.Equals(node))
        {
            techTreeDisplay.SetActive(false);
            selectedNode = null;
        }
    }

    /*
     * Every node calc function function just takes in the value before that's to be affected and returns the modified value
     */
    public float calculateStartingCash(float startingCash)
    {
        // Nodes apply in allNodes order, each receiving the previous result, so order matters once
        // additive and multiplicative nodes mix.
        foreach (abstractNode node in allNodes)
        {
            startingCash = node.calculateStartingCash(startingCash);
        }
        return startingCash;
    }
    public float[] calcBonusStats(float[] bonusStats)
    {
        foreach (abstractNode node in allNodes)
        {
            // The shown nodes add into the array they are given, so the caller's array changes as
            // well as the returned one.
            bonusStats = node.calcBonusStats(bonusStats);
        }
        return bonusStats;
    }
    public float[] calcStatsMult(float[] statsMult)
    {
        foreach (abstractNode node in allNodes)
        {
            statsMult = node.calcStatsMult(statsMult);
        }
        return statsMult;
    }
    /*
     * Description: Turns the tech tree states into an int array
     */
    public int[] toIntArr()
    {
        // There is one entry per node, indexed as in allNodes. Reordering or inserting nodes in
        // the list shifts which saved value each node reads back.
        int[] arr = new int[allNodes.Count];
        for(int i = 0; i < arr.Length; ++i)
        {
            // Passing true makes subroot nodes return their packed child levels instead of 0.
            arr[i] = allNodes[i].getLevel(true);
        }
        return arr;
    }
    /*
     * Description: Sets the tech tree states by the int array
     */
    public void setByIntArr(int[] arr)
    {
        // A shorter save leaves the trailing nodes untouched, and extra saved values are ignored.
        for (int i = 0; i < Mathf.Min(arr.Length, allNodes.Count); ++i)
        {
            allNodes[i].increaseLevelTo(arr[i]);
        }
    }

    /*
     * Description: gets the mining ability select on the tech tree, which is the level of the best upgrade you can make continuously
     */
    public int getPlayerMiningAbility()
    {
        // Starting at 1 keeps the result at least 1, even with no nodes.
        int max = 1;
        foreach (abstractNode node in allNodes)
        {
            max = Mathf.Max(max, node.getMiningAbility());
        }
        return max;
    }

    /*
     * Description: What level can you mine at maximum efficiency, which can be increased by ...mining
     */
    public float getPlayerMiningEfficiency()
    {
        // Efficiency starts at 1, and each node may change it in turn.
        float efficiency = 1;
        foreach (abstractNode node in allNodes)
        {
            efficiency = node.calculateMiningEfficiency(efficiency);
        }
        return efficiency;
    }
    public float calcSpoilDropRate(float rate)
    {
        foreach (abstractNode node in allNodes)
        {
            rate = node.calculateSpoilsRate(rate);
        }
        return rate;
    }
    public int calcSpoilLevel(int level)
    {
        foreach (abstractNode node in allNodes)
        {
            level = node.calculateSpoilsLevel(level);
        }
        return level;
    }
    public float calcRunicUpgradeHaste(float haste)
    {
        foreach (abstractNode node in allNodes)
        {
            haste = node.calculateRunicUpgradeHaste(haste);
        }
        return haste;
    }
    public float calcReadAbility(float readAbility)
    {
        foreach (abstractNode node in allNodes)
        {
            readAbility = node.calcReadAbility(readAbility);
        }
        return readAbility;
    }
    public int getExtraSlots()
    {
        int extraSlots = 0;
        foreach (abstractNode node in allNodes)
        {
            // Sums across all nodes; world contributes one slot per level.
            extraSlots += node.getExtraSlots();
        }
        return extraSlots;
    }
    public int getNumOfSpecRowsBonus()
    {
        int spec = 0;
        foreach (abstractNode node in allNodes)
        {
            spec += node.getSpecRowsBonus();
        }
        return spec;
    }
    public int calcRuneLevelBase(int runeLevelBase)
    {
        foreach (abstractNode node in allNodes)
        {
            runeLevelBase = node.calcRuneLevelBase(runeLevelBase);
        }
        return runeLevelBase;
    }
    public float calcTickspeed(float speed)
    {
        foreach (abstractNode node in allNodes)
        {
            speed = node.calcTickSpeed(speed);
        }
        return speed;
    }

    /*
     * Description: Used to see if various special upgrade on the tech tree have been unlocked. Returns true if is unlocked.
     */
    public bool runeUnlocked()
    {
        // Any nonzero buffAmount counts as unlocked, and 0 counts as locked.
        return runeUnlockedNode.buffAmount != 0;
    }
    public bool shardsUnlocked()
    {
        return shardsUnlockedNode.buffAmount != 0;
    }
    public bool timeFlaskUnlocked()
    {
        return timeFlaskUnlockedNode.buffAmount != 0;
    }
}
