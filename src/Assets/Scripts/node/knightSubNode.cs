/*
 * Configures the Knight group's subroot node as a boolean row with no levels and a fixed
 * buffAmount of 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class knightSubNode : subRootNode
{
    public void Start()
    {
        nodeID = "Knight0";
        
        
        
        isrootNode = false;
        isSubRootNode = true;
        isBoolean = true;
        base.Start();
        maxLevel = 0;
        buffAmount = 1;
    }
}
