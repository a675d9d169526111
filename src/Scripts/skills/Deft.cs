/*
 * Passive stat skill that adds a flat 6 to 48 attack and 0.3 to 0.6 attack speed, by level, on top
 * of its stored stats bonus.
 */
using UnityEngine;

public class Deft : skill
{
    void Awake()
    {
        xAmount = new float[] { 6f, 12f, 24f, 48f };
        yAmount = new float[] { 0.3f, 0.4f, 0.5f, 0.6f };
        type = SkillTriggerType.passive;
        hasStatsBonus = true;
        Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public override float getAttackBonus()
    {
        return this.statsBonus[(int)statSlot.atk] + xAmount[level - 1];
    }
    public override float getAttackSpeedBonus()
    {
        return this.statsBonus[(int)statSlot.attackSpeed] + yAmount[level - 1];
    }
}
