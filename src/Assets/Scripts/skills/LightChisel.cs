/*
 * Holds mine power from the level table and mines once when the skill is taken down; setLevel
 * keeps mine power in step with the level.
 */
using UnityEngine;

public class LightChisel : skill
{
    
    private void Awake()
    {
        xAmount = new float[] { 50f, 100f, 150f, 200f};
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
    public override void onTakeDown()
    {
        mine();
    }
}
