/*
 * Elemental fire skill: attacks gain an explode-on-burnt-target value and, past the third
 * threshold, carry burn; every spawning enemy takes a burning attack; activation adds
 * Elemental-scaled vitality.
 */
using System.Collections.Generic;
using UnityEngine;

public class RageFire : skill
{
    private void Start()
    {
        damageBonus = new float[] { 1f, 1.5f, 2f, 2.5f };
        base.Start();
    }

    // Update is called once per frame
    private void Update()
    {
        
    }
    public override List<power> getPowerInAttack()
    {
        List<power> p = new List<power>();
        // Returns an empty list unless the skill boost exceeds the third threshold.
        if (this.Owner.getSkillBoost() > Elemental.vitalityBuffThresholds[2])
        {
            power baseP = ScriptableObject.CreateInstance("burn") as power;
            // This burn is a third of the spawn burn: attack 30 at level 2 gives 1.5*30/3 = 15
            // stacks.
            baseP.stacks = (int)(this.damageBonus[level-1] * this.Owner.attack/3f);
            baseP.source = this.Owner;
            p.Add(baseP);
        }
        return p;
    }
    public override attackmodifier editModifier(attackmodifier modifier)
    {
        // Set before the base editModifier call, which then receives the changed modifier.
        modifier.explodeOnBurntTarget = 1.5f;
        modifier = base.editModifier(modifier);
        return modifier;
    }
    public override bulletEffect getBulletEffect()
    {
        return (new bulletEffect(Color.red, 8f));
    }
    public override void activate()
    {
        float vitalBonus = 20f;
        abstractKind k = (abstractKind)playermanager.kindsList["Elemental"];
        if (k != null)
        {
            vitalBonus *= k.xAmount[k.kindLevel];
        }
        playermanager.setElementVitality(vitalBonus + playermanager.elementVitality);
    }
    public override void onEnemySpawn(Enemy e)
    {
        base.onEnemySpawn(e);
        power baseP = ScriptableObject.CreateInstance("burn") as power;
        baseP.stacks = (int)(this.damageBonus[level - 1] * this.Owner.attack);
        float bonus = this.Owner.getSkillBoost();
        // Each threshold bonus is truncated separately: attack 30 at level 1 past both gives
        // 30+6+9 = 45 stacks.
        if (bonus > Elemental.vitalityBuffThresholds[0]) baseP.stacks += (int)(0.2f * this.Owner.attack);
        if (bonus > Elemental.vitalityBuffThresholds[1]) baseP.stacks += (int)(0.3f * this.Owner.attack);
        baseP.source = this.Owner;
        attackmodifier basePModifier = this.Owner.getAttackModifier();
        basePModifier.powerApplied.Add(baseP);
        // The hit deals only 1 damage; the burn carried on the modifier is the payload.
        this.Owner.attackAction(1f, basePModifier, e.gameObject, false, true, false, new bulletEffect(Color.red, 10f, null, bulletMoveType.projectile), 0);
    }
}
