/*
 * Activation starts a 5-unit enchant, and furtherEnchant feeds enchant stacks to the owner. When
 * the enchant ends, those stacks are read, removed, and used to scale one hitbox attack at a zero
 * offset.
 */
using UnityEngine;

public class SealedSun : skill
{
    private void Start()
    {
        damageBonus = new float[] { 2f, 3f, 4f, 5f };
        xAmount = new float[] { 5f, 5f, 5f, 5f };
        specialBulletSpeed = 30f;
        base.Start();
    }

    // Update is called once per frame
    private void Update()
    {
        
    }

    public override void activate()
    {
        startEnchant(xAmount[level - 1]);
    }
    public override void endEnchant()
    {
        base.endEnchant();
        // Every 10 stacks add 100%: strength 5 at level 1 gives damage 2*attack*1.5 and a size of
        // 1.2*1.5 = 1.8.
        int strength = this.Owner.findPowerByStr("Enchant").stacks;
        this.Owner.removePowerByStr("Enchant");
        attackmodifier modifier = this.Owner.getAttackModifier();
        this.Owner.hitboxAttack(this.Owner.attack * damageBonus[level - 1] * (1f + strength/10f), new Vector3(0f,0f,0f), 1.2f * (1f + strength / 10f), modifier, null);
    }
    public override void furtherEnchant(float amount)
    {
        power enchantpower = ScriptableObject.CreateInstance("enchant") as power;
        enchantpower.stacks = Mathf.FloorToInt(amount);
        enchantpower.source = this.Owner;
        ((enchant)enchantpower).remainder = amount - Mathf.FloorToInt(amount);
        this.Owner.applyPower(enchantpower);
    }
    public override bulletEffect getBulletEffect()
    {
        return (new bulletEffect(Color.red, 8f));
    }
}
