/*
 * Passive skill that, on each end-of-second trigger, heals every runic the player owns by a flat
 * amount plus a share of the owner's health.
 */
using UnityEngine;

public class Blessing : skill
{
    void Start()
    {
        type = SkillTriggerType.passive;
        healAmount = new float[]{2,4,8,16};
        // xAmount refers to the same array as healAmount.
        xAmount = healAmount;
        healBonus = new float[]{0.01f,0.01f,0.01f,0.01f};
        base.Start();
    }

    void Update()
    {
        
    }

    public override void triggerEndOfSec(){
        foreach (runic item in playermanager.ownedRunics)
        {
            // Level 2 with owner health 200 heals each runic 4 + 200 * 0.01 = 6.
            item.heal(healAmount[level-1]+Owner.health*healBonus[level-1]);
        }
    }
}
