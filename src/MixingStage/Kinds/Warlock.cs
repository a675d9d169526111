using UnityEngine;
using TMPro;
/// <summary>
/// Warlock kind that heals the dealing runic by 5, 10 or 20 by level each time damage is dealt. It
/// ignores the damage amount and does nothing when no dealer is given or the level is 0.
/// </summary>
public class Warlock : abstractKind
{
    protected void Awake()
    {
        kindID = "Warlock";
        xAmount = new float[] { 5, 10, 20 };
        threshold = new int[] { 2, 4, 5 };
        base.Awake();
    }

    public override void onDamageDealt(float amount, runic dealer = null)
    {
        if (kindLevel == 0)
        {
            return;
        }
        if(dealer != null)
        {
            dealer.heal(xAmount[kindLevel - 1]);
        }
    }
}
