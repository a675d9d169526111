/*
 * Serializable snapshot of player progress: currencies, mines, tech tree, owned runes, wave and
 * star records, crystals, level and XP, and the time of the last time-flask collection.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class playerData
{   
    public float souls;
    public float[] mines;
    public int[] techtree;
    public int miningAbility;
    public List<runeData> ownedRunes;
    public float runeEnergy;
    public float timeFlask;
    public float enemyShards;
    public long lastTimeFlaskCollection;
    public int[] maxWaves;
    public int[] stars;
    public int[] crystals;
    public int level;
    public float currentXP;
}
