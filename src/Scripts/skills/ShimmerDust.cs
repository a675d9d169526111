/*
 * Activation sends a supportive instant-arrive attack dealing 1 damage and carrying poison stacks
 * of 0.2 to 0.5 times attack.
 */
using UnityEngine;

public class ShimmerDust : skill
{
    private void Start()
    {
        damageBonus = new float[] { 0.2f, 0.3f, 0.4f, 0.5f };
        specialBulletSpeed = 20f;
        base.Start();
    }
    private void Update()
    {
        
    }

    public override void activate()
    {
        power p = ScriptableObject.CreateInstance("poison") as power;
        // Attack 12 at level 3 gives 0.4*12 = 4.8, truncated to 4 poison stacks.
        p.stacks = (int)(damageBonus[level - 1] * this.Owner.attack);
        p.source = this.Owner;
        attackmodifier modifier = this.Owner.getAttackModifier();
        modifier.powerApplied.Add(p);
        // Raises supportive to at least 1.5 and never lowers it.
        modifier.specialAttackGrantee[(int)attackGrantees.supportive] = Mathf.Max(1.5f, modifier.specialAttackGrantee[(int)attackGrantees.supportive]);
        Sprite supportSprite = Resources.Load("bulletEffects/Pastery", typeof(Sprite)) as Sprite;
        this.Owner.attackAction(1f, modifier, null, true, false, false, new bulletEffect(Color.green, specialBulletSpeed, supportSprite, bulletMoveType.instantArrive), 0);
    }
}
