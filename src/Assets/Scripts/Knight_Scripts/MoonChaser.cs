/*
 * Passive skill that adds percentage attack and a flat range bonus, both growing with level.
 */
using UnityEngine;

public class MoonChaser : skill
{
    void Awake()
    {
        xAmount = new float[] {10, 15, 20, 25 };
        yAmount = new float[] {1, 1.1f ,1.2f,1.3f};
        type = SkillTriggerType.passive;
        hasStatsBonus = true;
        Start();
    }

    public override  float getAttackMult()
    {
        return statsMult[(int)statSlot.atk] + xAmount[level-1]/ 100.0f;
    }
    public override  float getRangeBonus()
    {
        // Added as is, not divided by 100 like attack, so level 3 adds 1.2.
        return statsBonus[(int)statSlot.range] + yAmount[level - 1];
    }



}
