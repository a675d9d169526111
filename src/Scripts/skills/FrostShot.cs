/*
 * Elemental skill that adds freeze stacks to attacks, uses a cyan bullet effect, and on activation
 * adds Elemental-scaled vitality to element vitality.
 */
using System.Collections.Generic;
using UnityEngine;

public class FrostShot : skill
{
    private void Start()
    {
        xAmount = new float[] { 15f, 20f, 25f, 30f };
        base.Start();
    }

    // Update is called once per frame
    private void Update()
    {
        
    }
    public override List<power> getPowerInAttack()
    {
        List<power> p = new List<power>();
        power baseP = ScriptableObject.CreateInstance("freeze") as power;
        // Base freeze is 15 to 30 stacks by level.
        baseP.stacks = (int)xAmount[level - 1];
        float bonus = this.Owner.getSkillBoost();
        // The threshold bonuses are 3, 4 and 5, so level 1 past all three gives 15+3+4+5 = 27
        // stacks.
        if (bonus > Elemental.vitalityBuffThresholds[0]) baseP.stacks += 3;
        if (bonus > Elemental.vitalityBuffThresholds[1]) baseP.stacks += 4;
        if (bonus > Elemental.vitalityBuffThresholds[2]) baseP.stacks += 5;
        baseP.source = this.Owner;
        p.Add(baseP);
        return p;
    }
    public override bulletEffect getBulletEffect()
    {
        return (new bulletEffect(Color.cyan, 8f));
    }
    public override void activate()
    {
        float vitalBonus = 20f;
        abstractKind k = (abstractKind)playermanager.kindsList["Elemental"];
        if (k != null)
        {
            // The vitality gain is 20 times the Elemental kind's multiplier at kindLevel.
            vitalBonus *= k.xAmount[k.kindLevel];
        }
        playermanager.setElementVitality(vitalBonus + playermanager.elementVitality);
    }
}
