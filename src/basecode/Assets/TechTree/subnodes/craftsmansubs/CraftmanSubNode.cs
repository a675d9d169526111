/*
 * Boolean sub-root node of its branch, with level cap 0 and a fixed bonus of 1 assigned after
 * base.Start.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Excel;
public class CraftmanSubNode:subRootNode{
    
    public void Start()
    {
        nodeID = "Craftman0";
        isrootNode = false;
        isSubRootNode = true;
        isBoolean = true;
        base.Start();
        maxLevel = 0;
        
        buffAmount = 1;
        
        
    }
    
}
