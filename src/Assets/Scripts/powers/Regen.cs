/*
 * Healing over time that restores the owner's health by its stack count each second and then
 * halves, turning into burn when mirrored.
 */
using UnityEngine;

public class regen : power
{
    void Awake()
    {
        this.id = "Regen";
        base.Awake();
        isDebuff = false;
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
            this.owner.heal(this.stacks);
        }
        // Stacks halve even if the heal did nothing at full health: 9 stacks heal 9, 4, 2 and 1,
        // then are removed.
        this.stacks = this.stacks / 2;
        if (this.stacks <= 0) this.removePower();
    }

    public override power mirror()
    {
        burn r = CreateInstance<burn>();
        r.stacks = this.stacks;
        r.source = this.source;
        return r;
    }

    public override Color getPowerIndicatorColor()
    {
        return Color.green;
    }

    public override int defaultStacks(float applierAttack)
    {
        // Attack 10 gives 3 stacks; anything under 3.34 still gives 1.
        return Mathf.Max(1, (int)(applierAttack * 0.3f));
    }
}
