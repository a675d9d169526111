/*
 * Passive skill that raises both the health and armor multipliers by 10 to 25 percent, scaling
 * with level.
 */
using UnityEngine;

public class HolyShield : skill
{
    void Awake()
    {
        xAmount = new float[] {10, 15, 20, 25 };
        yAmount = new float[] { 10, 15, 20, 25 };
        type = SkillTriggerType.passive;
        hasStatsBonus = true;
        Start();
    }

    public override  float getHealthMult()
    {
        return statsMult[(int)statSlot.health] + xAmount[level-1]/ 100.0f;
    }


    public override  float getArmorMult()
    {
        
        // Armor reads yAmount, so level 2 adds 15/100 = 0.15.
        return statsMult[(int)statSlot.armor] + yAmount[level - 1] / 100.0f;
    }




}
