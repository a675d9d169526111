/*
 * Knight kind that reduces incoming damage by a per-level fraction and leaves it unchanged at
 * level 0.
 */
using UnityEngine;
using TMPro;
public class Knight : abstractKind
{
    protected void Awake()
    {
        kindID = "Knight";
        xAmount = new float[]{0.2f, 0.3f, 0.4f};
        xDescriptionMult = 100;
        threshold = new int[] { 2, 4, 6 };
        base.Awake();
    }
    public override float calculateDamageTaken(float amount)
    {
        if(kindLevel == 0)
        {
            return amount;
        }
        // Level 2 on 100 damage: 100 * (1 - 0.3) = 70.
        return amount * (1 - xAmount[kindLevel - 1]);
    }
}
