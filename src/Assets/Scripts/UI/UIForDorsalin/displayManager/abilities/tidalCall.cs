/*
 * A cast pushes every enemy by knockBack[skillLevel - 1] plus yAmount and deals getAmount; the
 * flag is set once the push reaches 10, as at level 3 with no bonus.
 */
using UnityEngine;

// Ocean's ability: a wave washes every enemy back and hurts it
public class tidalCall : abstractAbility
{
    public float[] knockBack = { 4f, 6f, 10f };

    protected void Awake()
    {
        abilityID = "Tidal Call";
        cooldown = new float[] { 20f, 16f, 12f };
        xAmount = new float[] { 30f, 60f, 120f };
        base.Awake();
    }

    public override void cast()
    {
        float push = knockBack[skillLevel - 1] + abilityBonusData.yAmount;
        foreach (Enemy e in allEnemies())
        {
            e.applyKnockBack(push, push >= 10);
            e.takeDamage(getAmount());
        }
    }
}
