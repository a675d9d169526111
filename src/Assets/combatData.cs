/*
 * Serializable record of one combat run's cash and wave number.
 */
using UnityEngine;

[System.Serializable]
public class combatData
{
    public float cash;
    public float waveNumber;
}
