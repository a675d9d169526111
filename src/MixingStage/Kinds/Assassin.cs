/*
 * Assassin kind that, once its level is above zero, adds per-level amounts scaled by 100 to the
 * first entry of the special attack chance and factor arrays, editing the passed arrays in place
 * and returning them.
 */
using UnityEngine;
using TMPro;
public class Assassin : abstractKind
{
    protected void Awake()
    {
        kindID = "Assassin";
        xAmount = new float[] { 0.25f, 0.35f,0.5f};
        yAmount = new float[] { 0.5f, 1f, 2};
        xDescriptionMult = 100;
        yDescriptionMult = 100;
        threshold = new int[3] { 3, 5, 7 };
        base.Awake();
    }
    public override float[] calcSpecialAttackChance(float[] specialAttackChance)
    {
        if (kindLevel == 0)
        {
            return specialAttackChance;
        }
        // Level 2 uses index 1 and adds 0.35 * 100 = 35; at the same level the factor below adds 1
        // * 100 = 100.
        specialAttackChance[0] += xAmount[kindLevel - 1] * 100;
        return specialAttackChance;
    }
    public override float[] calcSpecialAttackFactor(float[] specialAttackFactor)
    {
        if (kindLevel == 0)
        {
            return specialAttackFactor;
        }
        specialAttackFactor[0] += yAmount[kindLevel - 1] * 100;
        return specialAttackFactor;
    }
}
