using UnityEngine;

public class focus : power
{
    void Awake()
    {
        this.id = "focus";
        base.Awake();
        this.stacktype = StackType.stackable;
        this.decayWithWave = true;
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    // how this power is identified on UI
    public override Color getPowerIndicatorColor()
    {
        return Color.red;
    }

    public override float calculateDamageDealt(float amount)
    {
        this.stacks--;
        if (this.stacks < 0) { this.removePower();}
        // The stack is used up before the bonus is read: 10 stacks give 1.59 times the damage.
        return amount * (1.5f + ((float)(this.stacks)/100));
    }

    /// <summary>
    /// The mirror is a Weak with the same stacks and source.
    /// </summary>
    public override power mirror()
    {
        weak r = CreateInstance<weak>();
        r.stacks = this.stacks;
        r.source = this.source;
        return r;
    }
}
