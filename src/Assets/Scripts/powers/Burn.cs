/*
 * Damage over time that hits the owner for its stack count each second and then halves, turning
 * into regen when mirrored.
 */
using UnityEngine;

public class burn : power
{
    void Awake()
    {
        this.id = "Burn";
        base.Awake();
        isDebuff = true;
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Integer halving sets the length: 10 stacks deal 10, 5, 2 and 1, then reach 0 and are
    /// removed, 18 in total.
    /// </summary>
    public override void triggerEndOfSecond()
    {
        if(this.owner != null)
        {
            this.owner.delayLoseHealth(this.stacks, 0.01f, this.source, false);
        }
        this.stacks = this.stacks / 2;
        if (this.stacks <= 0) this.removePower();
    }

    public override power mirror()
    {
        regen r = CreateInstance<regen>();
        r.stacks = this.stacks;
        r.source = this.source;
        return r;
    }

    public override Color getPowerIndicatorColor()
    {
        return Color.red;
    }

    public override int defaultStacks(float applierAttack)
    {
        // Attack 12 gives (int)2.4 = 2 stacks.
        return Mathf.Max(1, (int)(applierAttack * 0.2f));
    }
}
