using UnityEngine;

public class poison : power
{
    void Awake()
    {
        this.id = "Poison";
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

    public override void triggerEndOfSecond()
    {
        if (this.owner != null)
        {
            // Damage equal to the stacks every second. This class never reduces the stacks.
            this.owner.delayLoseHealth(this.stacks, 0.01f, this.source, false);
        }
    }

    /// <summary>
    /// The mirror is a Regen with the same stacks and source.
    /// </summary>
    public override power mirror()
    {
        regen r = CreateInstance<regen>();
        r.stacks = this.stacks;
        r.source = this.source;
        return r;
    }

    // how this power is identified on UI
    public override Color getPowerIndicatorColor()
    {
        return Color.green;
    }

    public override int defaultStacks(float applierAttack)
    {
        // 10% of the applier's attack, but at least 1: an attack of 25 gives 2.
        return Mathf.Max(1, (int)(applierAttack*0.1f));
    }
}
