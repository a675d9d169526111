/*
 * Activation makes one instant-arrive cross attack with zero flat damage and sets percentage
 * damage to 25 to 100 by level.
 */
using UnityEngine;

public class Quietus : skill
{
    private void Start()
    {
        xAmount = new float[] { 25f, 50f, 75f, 100f };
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
        // Because the base damage argument is 0, all damage comes from this percentage field.
        modifier.percentageDamage = xAmount[level - 1];
        Sprite crossSprite = Resources.Load("bulletEffects/Cross", typeof(Sprite)) as Sprite;
        this.Owner.doMultiAttack(0f, modifier, 1, 999f, true, true, new bulletEffect(Color.red, specialBulletSpeed, crossSprite, bulletMoveType.instantArrive));
    }
}
