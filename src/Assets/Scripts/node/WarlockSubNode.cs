/*
 * Configures the Warlock group's subroot node as a boolean row with maxLevel 0 and buffAmount
 * fixed at 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class WarlockSubNode : subRootNode
{
    public void Start()
    {
        nodeID = "Warlock0";
        
        
        
        isrootNode = false;
        isSubRootNode = true;
        isBoolean = true;
        base.Start();
        maxLevel = 0;
        buffAmount = 1;
    }
}
