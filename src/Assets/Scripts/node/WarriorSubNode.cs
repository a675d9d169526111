/*
 * Configures the Warrior group's subroot node as a boolean row with maxLevel 0 and buffAmount
 * fixed at 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class WarriorSubNode : subRootNode
{
    public void Start()
    {
        nodeID = "Warrior0";
        
        
        
        isrootNode = false;
        isSubRootNode = true;
        isBoolean = true;
        base.Start();
        maxLevel = 0;
        buffAmount = 1;
    }
}
