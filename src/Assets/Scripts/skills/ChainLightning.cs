/*
 * Adds chains to attack modifiers from level and skill boost, uses a fast yellow bullet effect,
 * and on activation adds Elemental-scaled vitality to the player's element vitality.
 */
using UnityEngine;

public class ChainLightning : skill
{
    
    private void Awake()
    {
        hasAttackGrantees = true;
        specialAttackGrantee = new float[] { 0f, 0f, 0f, 0f, 0f, 0f};
        xAmount = new float[] { 1f, 2f, 3f, 4f};
        specialBulletSpeed = 50f;

        Start();
    }
    private void Update()
    {
        
    }

    public override attackmodifier editModifier(attackmodifier modifier)
    {
        // Levels 1 to 4 start at 1 to 4 chains, and the threshold bonuses add 1, 1 and 2, so level
        // 3 past all three gives 7.
        int chains = (int)xAmount[level - 1];
        float bonus = this.Owner.getSkillBoost();
        if (bonus > Elemental.vitalityBuffThresholds[0]) chains += 1;
        if (bonus > Elemental.vitalityBuffThresholds[1]) chains += 1;
        if (bonus > Elemental.vitalityBuffThresholds[2]) chains += 2;
        // Adds to any chain count already on the modifier instead of replacing it.
        modifier.specialAttackGrantee[(int)attackGrantees.chain] += chains;
        return modifier;
    }
    public override bulletEffect getBulletEffect()
    {
        return (new bulletEffect(Color.yellow, 50f));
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
}
