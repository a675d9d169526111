/*
 * Skill that mines each time its owner is healed. Mining power is chosen by level and updated on
 * every level change.
 */
using UnityEngine;

public class BloodSacrifice : skill
{
    void Awake()
    {
        xAmount = new float[]{4,6,8,10};
        minePower = xAmount[level];
        Start();
    }

    void Update()
    {
        
    }

    public override void setLevel(int level){
        base.setLevel(level);
        // Level 1 sets mine power to 4, and level 4 sets it to 10.
        minePower = xAmount[level-1];
    }

    public override void onHealed(float amount)
    {
        base.onHealed(amount);
        mine();
    }
}
