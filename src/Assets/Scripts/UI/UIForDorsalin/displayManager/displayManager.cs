using UnityEngine;
using TMPro;

/// <summary>
/// Base class for the panels. Every overload is empty, so each subclass overrides only the kinds it
/// shows.
/// </summary>
public class displayManager : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public virtual void updateDisplay(runic r)
    {
    }
    public virtual void updateDisplay(runicData r)
    {
    }
    public virtual void updateDisplay(string title, string content)
    {
    }
    public virtual void updateDisplay(abstractNode n)
    {
    }

}
