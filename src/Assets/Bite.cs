/*
 * Active skill that makes one red, instantly arriving attack that scales with level. It attaches
 * bleed to that attack through the owner's attack modifier.
 */
using UnityEngine;

public class Bite : skill
{
    void Start()
    {
        damageBonus = new float[]{1,2,3,4};
        xAmount = new float[]{10,15,20,25};
        specialBulletSpeed = 20;
        base.Start();
    }

    void Update()
    {
        
    }

    public override void activate()
    {
        power p = ScriptableObject.CreateInstance<Bleed>();
        // Bleed stacks are xAmount percent of attack, truncated, with a floor of 1. Level 1 with
        // attack 30 gives 3, and with attack 5 gives 0.5, which truncates to 0 and is raised to 1.
        p.stacks = Mathf.Max((int)(xAmount[level-1]*Owner.attack/100),1);
        p.source = Owner;
        attackmodifier modifier = Owner.getAttackModifier();
        // The bleed is only added to the modifier passed to attackAction; nothing is applied to
        // anyone here.
        modifier.powerApplied.Add(p);
        Owner.attackAction(Owner.attack*damageBonus[level-1],modifier,null,true,false,false,new bulletEffect(Color.red,specialBulletSpeed,Resources.Load("bulletEffects/Cross", typeof(Sprite)) as Sprite,bulletMoveType.instantArrive));
    }
}
