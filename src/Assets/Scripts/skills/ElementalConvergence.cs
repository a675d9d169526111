/*
 * At each end-of-second tick, restores mana to every runic the player owns; activation adds
 * Elemental-scaled vitality to element vitality.
 */
using UnityEngine;

public class ElementalConvergence : skill
{
    private void Start()
    {
        xAmount = new float[] { 0.5f, 1f, 1.5f, 2f };
        base.Start();
    }

    // Update is called once per frame
    private void Update()
    {
        
    }

    public override void triggerEndOfSec()
    {
        float val = xAmount[level - 1];
        // Only the second threshold counts here: past it, level 1 restores 0.5+0.5 = 1 mana per
        // runic per tick.
        if (this.Owner.getSkillBoost() > Elemental.vitalityBuffThresholds[1])
        {
            val += 0.5f;
        }
        foreach (runic r in playermanager.ownedRunics)
        {
            r.regenMana(val);
        }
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
