/*
 * Sets up a boolean subroot node without a nodeID; it has no levels and a buffAmount of 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class neutralSubNode : subRootNode
{
    public void Start()
    {
        
        
        isrootNode = false;
        isSubRootNode = true;
        isBoolean = true;
        base.Start();
        maxLevel = 0;
        buffAmount = 1;
    }
}
