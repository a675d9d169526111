/*
 * Activation fires one red bullet at speed 30 for attack times 4 to 7, carrying 3 to 6 stun
 * stacks, both picked by level.
 */
using UnityEngine;

public class Smash : skill
{
    private void Start()
    {
        damageBonus = new float[] { 4f, 5f, 6f, 7f };
        xAmount = new float[] { 3f, 4f, 5f, 6f };
        specialBulletSpeed = 30f;
        base.Start();
    }

    // Update is called once per frame
    private void Update()
    {
        
    }

    public override void activate()
    {
        power p = ScriptableObject.CreateInstance("stun") as power;
        // Level 2 gives 4 stun stacks alongside 5 times attack.
        p.stacks = (int)xAmount[level - 1];
        p.source = this.Owner;
        attackmodifier modifier = this.Owner.getAttackModifier();
        modifier.powerApplied.Add(p);
        this.Owner.attackAction(this.Owner.attack * damageBonus[level - 1],modifier, null,true, false, false, new bulletEffect(Color.red, 30f), 0);
    }
}
