/*
 * Holds the UI and narrative string arrays that loadUIText reads from JSON.
 */
using UnityEngine;

public class uiStrings
{
    public string[] uiString;
    public string[] narrativeString;
}
