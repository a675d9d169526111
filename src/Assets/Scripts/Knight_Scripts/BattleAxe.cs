/*
 * Passive skill that adds 20 to 50 percent to the attack multiplier, depending on level.
 */
using UnityEngine;

public class BattleAxe : skill
{
    void Awake()
    {
        xAmount = new float[] {20, 30, 40, 50 };
        type = SkillTriggerType.passive;
        hasStatsBonus = true;
        Start();
    }

    public override  float getAttackMult()
    {
        // Level 3 adds 40/100 = 0.4.
        return statsMult[(int)statSlot.atk] + xAmount[level - 1] / 100.0f;
    }




}
