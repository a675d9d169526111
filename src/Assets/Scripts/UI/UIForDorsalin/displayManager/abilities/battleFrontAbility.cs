/*
 * Sets per-level cooldowns and x amounts before base.Awake runs; each cast recharges by getAmount
 * plus abilityBonusData.yAmount.
 */
using UnityEngine;

// Mech's ability: recharges the red line's defence
public class battleFrontAbility : abstractAbility
{
    protected void Awake()
    {
        abilityID = "Battle Front";
        cooldown = new float[] { 15f, 12f, 10f };
        xAmount = new float[] { 50f, 100f, 200f };
        base.Awake();
    }

    public override void cast()
    {
        gamemanager.theRedLine.rechargeDefence(getAmount() + abilityBonusData.yAmount);
    }
}
