/*
 * An enchant power whose stacking also carries a fractional remainder, so small parts from
 * repeated applications add up to whole stacks.
 */
using UnityEngine;

public class enchant : power
{
    public float remainder = 0;
    void Awake()
    {
        this.id = "Enchant";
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

    public override void stackPower(power p)
    {
        if (p.stacktype == StackType.stackable)
        {
            if(maxAcquiredStacks == -1)
            {
                maxAcquiredStacks = Mathf.Max(this.stacks, p.stacks);
            }
            else
            {
                maxAcquiredStacks = Mathf.Max(maxAcquiredStacks, p.stacks);
            }
            this.stacks += p.stacks;
            // p must be an enchant, or this cast throws. Example: remainders 0.6 and 0.7 sum to
            // 1.3, which adds 1 stack and keeps 0.3.
            this.remainder += ((enchant)p).remainder;
            if(this.remainder >= 1)
            {
                this.stacks += Mathf.FloorToInt(this.remainder);
                this.remainder -= Mathf.FloorToInt(this.remainder);
            }
        }
        else if (p.stacktype == StackType.limited)
        {
            // The limited and unique branches copy the base rules and leave remainder unchanged.
            this.stacks = Mathf.Min(p.stacks+this.stacks, 2*p.stacks);
        }
        else if (p.stacktype == StackType.unique)
        {
            this.stacks = Mathf.Max(p.stacks, this.stacks);
        }
    }

    // how this power is identified on UI
    public override Color getPowerIndicatorColor()
    {
        return Color.blue;
    }
}
