/*
 * Passive skill that has a 1 to 4 percent chance by level, per modified attack, to set the chronos
 * grantee to 99; its bullets are blue at speed 50.
 */
using UnityEngine;

public class TheStopwatch : skill
{
    void Awake()
    {
        skillID = "TheStopwatch";
        xAmount = new float[] { 1f, 2f, 3f, 4f };
        type = SkillTriggerType.passive;
        Start();
    }

    public override attackmodifier editModifier(attackmodifier modifier)
    {
        if (Random.Range(0f, 100f) < xAmount[level - 1])
        {
            modifier.specialAttackGrantee[(int)attackGrantees.chronos] = 99f;
        }
        return modifier;
    }
    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.blue, 50f);
    }
}
