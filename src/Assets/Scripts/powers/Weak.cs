using UnityEngine;

public class weak : power
{
        void Awake()
    {
        this.id = "weak";
        this.isDebuff = true;
        base.Awake();
        this.stacktype = StackType.stackable;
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
        return Color.green;
    }

    public override float calculateDamageDealt(float amount)
    {
        this.stacks--;
        if (this.stacks < 0) this.removePower();
        // This uses the count after the decrement, so 10 stacks give 0.66. From 42 stacks on, the
        // penalty stays at 0.33.
        float penalty = Mathf.Max(0.33f, 0.75f - ((float)stacks/100));
        return amount * penalty;
    }

    /// <summary>
    /// The mirror is a Focus with the same stacks and source.
    /// </summary>
    public override power mirror()
    {
        focus r = CreateInstance<focus>();
        r.stacks = this.stacks;
        r.source = this.source;
        return r;
    }
}
