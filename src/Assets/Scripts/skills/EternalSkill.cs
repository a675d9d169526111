/*
 * Activation applies an eternity power to the owner itself, with 8 to 11 stacks by level and the
 * owner as source.
 */
using UnityEngine;

public class EternalSkill : skill
{
    private void Start()
    {
        xAmount = new float[] { 8f, 9f, 10f, 11f };
        base.Start();
    }

    // Update is called once per frame
    private void Update()
    {
        
    }
    public override void activate()
    {
        power p = ScriptableObject.CreateInstance("eternity") as power;
        p.stacks = (int)xAmount[level - 1];
        p.source = this.Owner;
        this.Owner.applyPower(p);
    }
}
