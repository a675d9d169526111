/*
 * Configures the Ocean group's subroot node: boolean-style, with no levels of its own and a fixed
 * buffAmount of 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class OceanSubNode : subRootNode
{
    public void Start()
    {
        nodeID = "Ocean0";
        
        
        
        isrootNode = false;
        isSubRootNode = true;
        isBoolean = true;
        base.Start();
        maxLevel = 0;
        buffAmount = 1;
    }
}
