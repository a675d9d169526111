/*
 * Passive skill that adds 10 to 25 percent to the health multiplier, depending on level.
 */
using UnityEngine;

public class RoundShield : skill
{
    void Awake()
    {
        xAmount = new float[] { 10, 15, 20, 25 };
        type = SkillTriggerType.passive;
        hasStatsBonus = true;
        Start();
    }

    public override  float getHealthMult()
    {
        // Level 1 adds 0.1.
        return statsMult[(int)statSlot.health] + xAmount[level - 1] / 100.0f;
    }




}
