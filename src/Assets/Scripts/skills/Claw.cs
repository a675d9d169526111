/*
 * On activation sends several instant-arrive red cross hits through the owner's multi-attack, with
 * count and damage multiplier both chosen by level.
 */
using UnityEngine;

public class Claw : skill
{
    private void Start()
    {
        damageBonus = new float[] { 3f, 4f, 5f, 6f };
        xAmount = new float[] { 3f, 4f, 5f, 6f };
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
        // The cross sprite is loaded from Resources on every activation.
        Sprite crossSprite = Resources.Load("bulletEffects/Cross", typeof(Sprite)) as Sprite;
        // Level 2 sends 4 hits, each at 4 times the owner's attack.
        this.Owner.doMultiAttack(this.Owner.attack * damageBonus[level - 1], modifier, (int) xAmount[level - 1], 999f, true, true, new bulletEffect(Color.red, specialBulletSpeed, crossSprite, bulletMoveType.instantArrive));
    }
}
