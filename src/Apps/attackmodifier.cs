/*
 * Carries an attack's modifiers: the powers it applies, special-attack values per slot
 * (attackGrantees indexes specialAttackGrantee), and reward, damage and scale factors; makecopy
 * yields a copy whose list and arrays are its own.
 */
using System.Collections.Generic;

[System.Serializable]
public class attackmodifier
{
    public List<power> powerApplied = new List<power>();
    public float[] specialAttackGrantee = new float[8];
    public float[] specialAttackChance = new float[1];
    public float[] specialAttackFactor = new float[1];
    public float explodeOnBurntTarget;
    public float bounceOnBurntTarget;
    public float rewardMult = 1;
    public float percentageDamage;
    public float scaleMult = 1;

    public attackmodifier makecopy()
    {
        // MemberwiseClone shares the list and arrays, so each is replaced below.
        attackmodifier copy = (attackmodifier)MemberwiseClone();
        copy.powerApplied = new List<power>(powerApplied);
        copy.specialAttackGrantee = (float[])specialAttackGrantee.Clone();
        copy.specialAttackChance = (float[])specialAttackChance.Clone();
        copy.specialAttackFactor = (float[])specialAttackFactor.Clone();
        return copy;
    }
}
