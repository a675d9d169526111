/*
 * Passive skill that raises the owner's attack multiplier by level and adds focus stacks to the
 * owner each time damage is taken. It only counts as available while the owner has focus.
 */
using UnityEngine;

public class Awaken : skill
{
    void Awake()
    {
        xAmount = new float[]{50,75,100,125};
        yAmount = new float[]{5,10,15,20};
        type = SkillTriggerType.passive;
        hasStatsBonus = true;
        Start();
    }
    public override float getAttackMult(){
        // At level 1 this adds 50/100 = 0.5 to the attack multiplier slot.
        return statsMult[(int)statSlot.atk] + xAmount[level-1]/100;
    }
    public override float calculateDamageTaken(float damage){
        // Focus stacks are added on every hit, and the damage is returned unchanged.
        power p = ScriptableObject.CreateInstance<focus>();
        p.stacks = Mathf.FloorToInt(yAmount[level-1]);
        p.source = Owner;
        Owner.applyPower(p);
        return damage;
    }

    public override bool getAvailability(){
        return Owner.hasPower("focus");
    }
}
