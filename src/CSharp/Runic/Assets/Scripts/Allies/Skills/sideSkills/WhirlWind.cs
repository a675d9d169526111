/*
 * Defines a side skill whose activation makes the owner perform a hitbox attack that also applies
 * vulnerable stacks. The skill level (1 to 4) picks both the damage multiplier (3 to 6 times the
 * owner's attack) and the stack count (4 to 7).
 */
using UnityEngine;

public class WhirlWind : skill
{
    // Start is called before the first frame update
    void Start()
    {
        // Indexed by level - 1, so only levels 1 to 4 are valid.
        damageBonus = new float[] { 3, 4, 5, 6 };
        xAmount = new float[] { 4, 5, 6, 7 };
        specialBulletSpeed = 30;
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void activate()
    {
        // The power goes into the attack modifier rather than onto the owner, so it reaches
        // whatever the hitbox attack hits. At level 2 it carries 5 stacks, and the damage is
        // Owner.attack * 4.
        power p = ScriptableObject.CreateInstance<vulnerable>();
        p.stacks = (int)xAmount[level - 1];
        p.source = Owner;

        attackmodifier am = Owner.getAttackModifier();
        am.powerApplied.Add(p);
        Owner.hitboxAttack(Owner.attack * damageBonus[level - 1], new Vector3(0, 0, 0), 2, am);
        
    }

    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.yellow, 8f);
    }
}
