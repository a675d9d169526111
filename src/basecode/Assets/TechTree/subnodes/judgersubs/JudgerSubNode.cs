/*
 * Boolean sub-root node of its branch, with level cap 0 and a fixed bonus of 1 set after
 * base.Start.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Excel;
public class JudgerSubNode:subRootNode{
    
    public void Start()
    {
        nodeID = "Judger0";
        isrootNode = false;
        isSubRootNode = true;
        isBoolean = true;
        base.Start();
        maxLevel = 0;
        
        buffAmount = 1;
        
        
    }
    
}
