/*
 * On activation fires a homing red attack carrying weak stacks, plus vulnerable when the owner is
 * above half health, in which case a successful attack costs 10% of max health. Any debuff applied
 * to an enemy also adds a random negative power.
 */
using UnityEngine;

public class Curse : skill
{
    void Start()
    {
        damageBonus = new float[] { 1f, 1f, 1f, 1f };
        xAmount = new float[] { 3f, 4f, 5f, 6f };
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void activate()
    {
        power p = ScriptableObject.CreateInstance("weak") as power;
        p.stacks = (int)xAmount[level - 1];
        p.source = this.Owner;
        attackmodifier modifier = this.Owner.getAttackModifier();
        modifier.powerApplied.Add(p);

        bool added = false;
        // Strictly above half: at exactly 50% health, no vulnerable is added and no health is
        // paid.
        if (this.Owner.currentHealth > this.Owner.health * 0.5f)
        {
            power p2 = ScriptableObject.CreateInstance("vulnerable") as power;
            p2.stacks = (int)xAmount[level - 1];
            p2.source = this.Owner;
            modifier.powerApplied.Add(p2);
            added = true;
        }

        // Raises homing to at least 2 without lowering a larger value already present.
        modifier.specialAttackGrantee[(int)attackGrantees.homing] = Mathf.Max(modifier.specialAttackGrantee[(int)attackGrantees.homing], 2f);
        if (this.Owner.attackAction(this.Owner.attack * damageBonus[level -1],modifier, null, true, false, false, new bulletEffect(Color.red, 10f), 0))
        {
            if (added)
            {
                this.Owner.loseHealth(this.Owner.health * 0.1f,null);
            }
        }
    }
    public override void onAppliedPowerTo(power p, creature c)
    {
        base.onAppliedPowerTo(p, c);
        if (c is Enemy && p.isDebuff)
        {
            // Picks uniformly from runicsAtlas.negativePowers, copies it, and sizes its stacks
            // with defaultStacks for the owner's attack.
            int index = Random.Range(0, runicsAtlas.negativePowers.Count);
            power debuff = runicsAtlas.negativePowers[index].makecopy();
            debuff.stacks = debuff.defaultStacks(this.Owner.attack);
            debuff.source = this.Owner;
            ((Enemy)c).applyPower(debuff, false);
        }
    }
}
