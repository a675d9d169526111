using UnityEngine;

public class Bleed : power
{
    void Awake()
    {
        this.id = "Bleed";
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

    // bleed adds its stacks to every damage taken
    public override float calculateDamageTaken(float amount, creature source = null)
    {
        // Each hit taken gains a flat amount equal to the stacks. Stacks are never used up here.
        return amount + this.stacks;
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

    public override Color getPowerIndicatorColor()
    {
        return Color.red;
    }

    public override int defaultStacks(float applierAttack)
    {
        // 10% of the applier's attack, but at least 1.
        return Mathf.Max(1, (int)(applierAttack * 0.1f));
    }
}
