/*
 * Skill that, when activated, gives its owner stacks of absorb that grow with skill level.
 */
using UnityEngine;

public class AstralBody : skill
{
    void Start()
    {
        xAmount = new float[]{3,4,5,6};
        base.Start();
    }

    void Update()
    {
        
    }
    //player applies absorb x to herself
    public override void activate()
    {
        power p = ScriptableObject.CreateInstance<absorb>();
        // Level 1 gives 3 stacks and level 4 gives 6, so level must be 1 to 4.
        p.stacks = (int)xAmount[level-1];
        p.source = Owner;
        Owner.applyPower(p);
    }
}
