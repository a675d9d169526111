/*
 * Active skill that fires a fan of targetless bullets that all share one attack modifier. Both the
 * bullet count and the damage grow with level.
 */
using UnityEngine;

public class BoneShot : skill
{
    void Start()
    {
        damageBonus = new float[]{2,3,4,5};
        xAmount = new float[]{9,11,13,15};
        specialBulletSpeed = 15;
        base.Start();
    }

    void Update()
    {
        
    }

    public override void activate()
    {
        attackmodifier modifier = Owner.getAttackModifier();
        for (int i = 0; i < xAmount[level-1]; i++){
            // The offsets centre the fan. With 9 bullets the offset runs from -4 to 4 in 6-degree
            // steps, so the angles span -24 to 24 degrees and are passed in radians.
            int offset = (i - (int)(xAmount[level-1]/2));
            Owner.targetlessAttack(Owner.attack*damageBonus[level-1], specialBulletSpeed, offset*6*Mathf.Deg2Rad ,modifier, false,null);
        }
    }
}
