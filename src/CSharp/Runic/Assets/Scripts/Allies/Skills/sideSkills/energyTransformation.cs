/*
 * Defines a side skill that builds crystalMark stacks on its owner from damage dealt outside an
 * enchant. Activation then converts all of those stacks into destructionEye stacks for a timed
 * enchant of 5, 10, 15 or 20 seconds by level. When the enchant ends, the destructionEye power is
 * removed, and mark building resumes because isEnchanting is cleared again.
 */
using UnityEngine;

public class energyTransformation : skill
{
    // Start is called before the first frame update
    void Start()
    {
        xAmount = new float[] { 5, 10, 15, 20 };
        specialBulletSpeed = 20;
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override float calculateDamageDealt(float damage)
    {
        // Each damage event while not enchanting adds one crystalMark stack to the owner. The
        // damage value passes through unchanged.
        if (!isEnchanting)
        {
            power crystalMark = ScriptableObject.CreateInstance<crystalMark>();
            crystalMark.stacks = 1;
            Owner.applyPower(crystalMark);
        }

        return damage;
    }

    public override void activate()
    {
        // This runs first, so isEnchanting is already true and no new marks are added while the
        // enchant lasts.
        startEnchant(xAmount[level-1]);
        power existingCrystalMark = Owner.findPowerByStr("crystalMark");
        // The full mark count carries over. Five marks become five destructionEye stacks.
        int markStacks = existingCrystalMark.stacks;
        
        power destructionEye = ScriptableObject.CreateInstance<destructionEye>();
        destructionEye.stacks = markStacks;
        Owner.applyPower(destructionEye);

        // Clearing the marks means the next activation counts only marks gained after this enchant
        // ends.
        Owner.removePowerByStr("crystalMark");
    }
    public override void endEnchant()
    {
        // The base call clears isEnchanting before the granted power is removed.
        base.endEnchant();
        Owner.removePowerByStr("destructionEye");
    }

    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.black, 20f);
    }
}
