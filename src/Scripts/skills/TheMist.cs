/*
 * Adjusts the element vitality decay amount by a level percentage and, on activation, adds
 * Elemental-scaled vitality to element vitality.
 */
using UnityEngine;

public class TheMist : skill
{
    private void Start()
    {
        xAmount = new float[] { 10f, 20f, 30f, 40f };
        base.Start();
    }

    // Update is called once per frame
    private void Update()
    {
        
    }
    public override float calculateElementVitalityDecayAmount(float amount)
    {
        // Scales 1 - amount by 1 minus the level percentage: amount 0.5 at level 1 gives 1 -
        // 0.5*0.9 = 0.55.
        return (1f - (1f - amount) * (1f - xAmount[level - 1] / 100f));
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
