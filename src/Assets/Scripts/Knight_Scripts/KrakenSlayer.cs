/*
 * Passive skill that adds 20 to 50 percent attack and doubles every third damage value passed
 * through it.
 */
using UnityEngine;

public class KrakenSlayer : skill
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
        return statsMult[(int)statSlot.atk] + xAmount[level-1]/ 100.0f;
    }

    int count;
    public override  float calculateDamageDealt(float damage)
    {
        count += 1;
        if (count%3 == 0)
        {
            // Sets count back to zero, so calls 3, 6 and 9 return doubled damage.
            count -= 3;
            return damage*2.0f;
        }
        return damage;
    }



}
