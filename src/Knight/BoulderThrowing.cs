/*
 * Passive skill that adds knockback to the owner's attacks, scaled by the owner's skill boost, and
 * lowers attack speed by 0.2. When activated, it raises the player's element vitality.
 */
using UnityEngine;

public class BoulderThrowing : skill
{
    void Awake()
    {
        skillID = "BoulderThrowing";
        xAmount = new float[]{-0.2f,-0.2f,-0.2f,-0.2f};
        yAmount = new float[]{4,5,6,7};
        type = SkillTriggerType.passive;
        hasStatsBonus = true;
        Start();
    }

    public override attackmodifier editModifier(attackmodifier modifier){
        float knockback = yAmount[level-1];
        float bonus = Owner.getSkillBoost();
        // Knockback starts at yAmount: at level 1 it is 4, becomes 5 past threshold 0 and 6 past
        // threshold 1. Past threshold 2 it is set to 10, which the cap below lowers to 9.99.
        if (bonus > Elemental.vitalityBuffThresholds[0]){knockback+=1;}
        if (bonus > Elemental.vitalityBuffThresholds[1]){knockback+=1;}
        if (bonus > Elemental.vitalityBuffThresholds[2]){knockback=10;}
        modifier.specialAttackGrantee[5] += Mathf.Min(knockback,9.99f);
        return modifier;
    }

    public override float getAttackSpeedBonus(){
        return statsBonus[(int)statSlot.armor]+xAmount[level-1];
    }
    public override bulletEffect getBulletEffect(){return new bulletEffect(new Color32(191,71,0,255),8);}

    public override void activate()
    {
        float amount = 20;
        abstractKind elemental = (abstractKind)playermanager.kindsList["Elemental"];
        if (elemental != null){
            // The base of 20 vitality is multiplied by the Elemental kind's xAmount at its current
            // kindLevel.
            amount *= elemental.xAmount[elemental.kindLevel];
        }
        playermanager.setElementVitality(amount + playermanager.elementVitality);
    }
}
