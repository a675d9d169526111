/*
 * Passive skill that adds 10 to 25 percent to the attack multiplier, depending on level.
 */
using UnityEngine;

public class LongSward : skill
{
    void Awake()
    {
        xAmount = new float[] { 10, 15, 20, 25 };
        type = SkillTriggerType.passive;
        hasStatsBonus = true;
        Start();
    }

    public override float getAttackMult()
    {
        // Level 4 adds 0.25.
        return statsMult[(int)statSlot.atk] + xAmount[level - 1] / 100.0f;
    }




}
