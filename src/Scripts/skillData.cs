/*
 * Plain pair of a skill ID and a name. It is not a MonoBehaviour, so Unity never calls its Start
 * or Update.
 */
using UnityEngine;

public class skillData
{
    public string skillID;
    public string name;

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
