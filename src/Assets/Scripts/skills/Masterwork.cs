/*
 * Mine power runs from 100 to 400 by level, and the skill mines at the end of each wave; setLevel
 * updates mine power.
 */
using UnityEngine;

public class Masterwork : skill
{
    private void Awake()
    {
        xAmount = new float[] { 100f, 200f, 300f, 400f };
        minePower = xAmount[level];
        Start();
    }
    private void Update()
    {
        
    }

    public override void setLevel(int level)
    {
        base.setLevel(level);
        minePower = xAmount[level - 1];
    }
    public override void triggerEndOfWave()
    {
        mine();
    }
}
