using UnityEngine;

/// <summary>
/// Base for buffs and debuffs held by a creature. The id also picks the sprite, loaded from
/// "powers/" + id.
/// </summary>
[System.Serializable]
public class power : ScriptableObject
{
    public string id = "";
    public runic source;
    public int stacks = 1;
    /// <summary>
    /// -1 means the power has never been stacked. endOfWave decay only starts once this is set.
    /// </summary>
    public int maxAcquiredStacks = -1;
    [SerializeField]
    public creature owner;
    public bool isDebuff;
    public StackType stacktype;
    public gameManager gamemanager;
    public Sprite powerSprite;
    public bool decayWithWave = false;

    /// <summary>
    /// Subclasses must set id before calling this, or the sprite lookup uses an empty id.
    /// </summary>
    protected void Awake()
    {
        gamemanager = GameObject.Find("gameManager").GetComponent<gameManager>();
        powerSprite = Resources.Load("powers/" + id, typeof(Sprite)) as Sprite;
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public virtual void triggerEndOfSecond()
    {

    }

    /// <summary>
    /// Null means the power has no mirrored form.
    /// </summary>
    public virtual power mirror() { return null; }

    // does nothing by default, override only if needed
    public virtual bool getAvailability() { return true; }

    // remove Power from being applied in the next function
    public void removePower() {
        // Removal is deferred to the owner's removeExpiredPowers, so the power list isn't changed
        // while it is being iterated.
        this.owner.addPowerToRemove(this);
    }

    //trigger on death, does nothing by default
    public virtual void triggerOnDeath()
    {

    }

    public virtual void endOfWave()
    {
        if (this.decayWithWave && this.maxAcquiredStacks != -1)
        {
            if (this.stacks > this.maxAcquiredStacks)
            {
                // Half of the excess over the largest single application is lost: 30 stacks with a
                // max of 10 become 20.
                this.stacks -= (this.stacks - this.maxAcquiredStacks) / 2;
            }
        }
    }

    public virtual void stackPower(power p)
    {
        //stack logic: stackable stacks, limited stacks to less than twice its max ever stack, unique always take highest value
        if (p.stacktype == StackType.stackable)
        {
            if (maxAcquiredStacks == -1)
            {
                maxAcquiredStacks = Mathf.Max(this.stacks, p.stacks);
            }
            else
            {
                maxAcquiredStacks = Mathf.Max(maxAcquiredStacks, p.stacks);
            }
            this.stacks += p.stacks;
        }
        else if (p.stacktype == StackType.limited)
        {
            // The result never goes above twice the incoming stacks: 8 current and 3 incoming give
            // 6.
            this.stacks = Mathf.Min(p.stacks + this.stacks, 2 * p.stacks);
        }
        else if (p.stacktype == StackType.unique)
        {
            this.stacks = Mathf.Max(p.stacks, this.stacks);
        }
    }

    //creates a copy of the power
    public power makecopy()
    {
        return utils.DeepCopy(this);
    }

    //changes movement effectiveness
    public virtual float calcMovementMult(float movement)
    {
        return movement;
    }

    // how this power is identified on UI
    public virtual Color getPowerIndicatorColor()
    {
        return Color.white;
    }

    // how this power interact with damage intake
    public virtual float calculateDamageTaken(float amount, creature source = null)
    {
        return amount;
    }

    // how this power interact with damage done
    public virtual float calculateDamageDealt(float amount)
    {
        return amount;
    }

    // how this power interacts with tower attack/healing
    public virtual bool getAccessibility()
    {
        return true;
    }

    //modifies an applying power, by default applying the power without change
    public virtual power modifyAppliedPower(power p)
    {
        return p;
    }

    // how many stakcs should this power start with
    public virtual int defaultStacks(float applierAttack)
    {
        return 3;
    }
}
