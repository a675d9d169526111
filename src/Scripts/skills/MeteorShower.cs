/*
 * Activation sends 5 to 11 cyan projectile hits through multi-attack, each at attack times 5 to 8;
 * getBulletEffect returns a separate, slower cyan effect.
 */
using UnityEngine;

public class MeteorShower : skill
{
    private void Start()
    {
        damageBonus = new float[] { 5f, 6f, 7f, 8f };
        xAmount = new float[] { 5f, 7f, 9f, 11f };
        specialBulletSpeed = 20f;
        base.Start();
    }

    // Update is called once per frame
    private void Update()
    {
        
    }

    public override void activate()
    {
        attackmodifier modifier = this.Owner.getAttackModifier();
        // Level 2 fires 7 meteors at 6 times attack each.
        this.Owner.doMultiAttack(this.Owner.attack * damageBonus[level - 1], modifier, (int) xAmount[level - 1], 999f, true, true, new bulletEffect(Color.cyan, specialBulletSpeed, null, bulletMoveType.projectile));
    }
    public override bulletEffect getBulletEffect()
    {
        return (new bulletEffect(Color.cyan, 8f));
    }
}
