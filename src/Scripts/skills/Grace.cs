/*
 * Activation fires an attack for attack times 2 to 5 that carries regen stacks equal to the same
 * amount, truncated to an integer.
 */
using UnityEngine;

public class Grace : skill
{
    void Start()
    {
        damageBonus = new float[] { 2f, 3f, 4f, 5f };
        specialBulletSpeed = 10f;
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void activate()
    {
        power p = ScriptableObject.CreateInstance("regen") as power;
        p.stacks = (int)(this.Owner.attack * damageBonus[level - 1]);
        p.source = this.Owner;
        attackmodifier modifier = this.Owner.getAttackModifier();
        modifier.powerApplied.Add(p);
        // No target and no bullet effect are passed, so the owner's defaults decide both.
        this.Owner.attackAction(this.Owner.attack * damageBonus[level - 1], modifier, null, true, false, true,null, 0);
    }
}
