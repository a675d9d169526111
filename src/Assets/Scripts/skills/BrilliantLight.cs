/*
 * Elemental skill that adds blinded stacks, sized by level and skill boost, plus one blindImmune
 * stack to attacks, and on activation raises the player's element vitality.
 */
using System.Collections.Generic;
using UnityEngine;

public class BrilliantLight : skill
{
    private void Start()
    {
        xAmount = new float[] { 2f, 3f, 4f, 5f };
        base.Start();
    }

    // Update is called once per frame
    private void Update()
    {
        
    }
    public override List<power> getPowerInAttack()
    {
        List<power> p = new List<power>();
        power baseP = ScriptableObject.CreateInstance("blinded")as power;
        // Levels 1 to 4 pick 2 to 5 base stacks; any other level is outside the four-entry table.
        baseP.stacks = (int)xAmount[level - 1];
        float bonus = this.Owner.getSkillBoost();
        // Each threshold the skill boost exceeds adds stacks: level 2 past all three gives 3+1+1+2
        // = 7.
        if (bonus > Elemental.vitalityBuffThresholds[0]) baseP.stacks += 1;
        if (bonus > Elemental.vitalityBuffThresholds[1]) baseP.stacks += 1;
        if (bonus > Elemental.vitalityBuffThresholds[2]) baseP.stacks += 2;
        baseP.source = this.Owner;
        p.Add(baseP);

        power immuneP = ScriptableObject.CreateInstance("blindImmune") as power;
        immuneP.stacks = 1;
        immuneP.source = this.Owner;
        p.Add(immuneP);
        return p;
    }
    public override bulletEffect getBulletEffect()
    {
        return (new bulletEffect(Color.yellow, 12f));
    }
    public override void activate()
    {
        float vitalBonus = 20f;
        abstractKind k = (abstractKind)playermanager.kindsList["Elemental"];
        if (k != null)
        {
            // The base 20 is scaled by the Elemental kind's multiplier at its current kindLevel,
            // then added to the current vitality.
            vitalBonus *= k.xAmount[k.kindLevel];
        }
        playermanager.setElementVitality(vitalBonus + playermanager.elementVitality);
    }
}
