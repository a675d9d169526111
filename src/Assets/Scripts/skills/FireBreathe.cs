/*
 * Activation fires a piercing, enlarged targetless attack for attack times 4 to 7, carrying burn
 * stacks equal to a level-set percentage of that damage.
 */
using UnityEngine;

public class FireBreathe : skill
{
    private void Start()
    {
        damageBonus = new float[] { 4f, 5, 6, 7f };
        xAmount = new float[] { 15f, 20f, 25f, 30f };
        specialBulletSpeed = 10f;
        base.Start();
    }

    // Update is called once per frame
    private void Update()
    {
        
    }

    public override void activate()
    {
        float val = this.Owner.attack * damageBonus[level - 1];
        attackmodifier modifier = this.Owner.getAttackModifier();
        power p = ScriptableObject.CreateInstance("burn") as power;
        // Burn is 15 to 30 percent of the damage, truncated: attack 10 at level 1 gives val 40 and
        // 6 stacks.
        p.stacks = (int)((xAmount[level - 1] / 100f) * val);
        p.source = this.Owner;
        modifier.powerApplied.Add(p);
        modifier.scaleMult = 15f;
        // Raises piercing to at least 5 and never lowers it.
        modifier.specialAttackGrantee[(int)attackGrantees.piercing] = Mathf.Max(modifier.specialAttackGrantee[(int)attackGrantees.piercing], 5f);
        this.Owner.targetlessAttack(val, 5f,0f, modifier,true, new bulletEffect(Color.red, 5f));
    }
    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.red, 10f);
    }
}
