/*
 * One level row holding five chance values and the XP needed for the next level; the chance array
 * is stored by reference.
 */
using UnityEngine;

public class levelData
{
    public float[] chance;
    public float xpToNext; 
    public levelData(float[] chance, float xpToNext){
        this.chance = chance; this.xpToNext = xpToNext;
    }
}
