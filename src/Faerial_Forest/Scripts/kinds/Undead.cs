/*
 * Race kind granting haste of 20, 40 or 60 at levels 1 to 3 (2, 4 or 6 members); xDescriptionMult
 * 100 shows the same fractions as whole numbers.
 */
using TMPro;
using UnityEngine;

public class Undead : abstractKind
{
    protected new void Awake()
    {
        kindtype = kindType.raceKind;
        kindID = "Undead"; // Set the name of the kind
        xAmount = new float[] { 0.2f, 0.4f, 0.6f };
        threshold = new int[] { 2, 4, 6 };
        xDescriptionMult = 100;
        base.Awake();
    }
    public override float getHaste()
    {
        if (kindLevel == 0)
        {
            return 0;
        }
        return xAmount[kindLevel - 1] * 100;
    }
}
