using UnityEngine;

public class armor : power
{
    void Awake()
    {
        this.id = "Armor";
        base.Awake();
        isDebuff = false;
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
        return Color.grey;
    }

    // how this power interact with damage intake
    // Armor reduces flat amount of damage owner takes
    public override float calculateDamageTaken(float amount, creature source = null)
    {
        // Stacks act as a flat damage pool. A 3.7 hit against 5 stacks is fully blocked and costs
        // 3 stacks, since the cast truncates.
        if (amount < this.stacks)
        {
            this.stacks -= (int)amount;
            return 0;
        }

        // A larger hit uses up all stacks: 5 stacks against a hit of 8 lets 3 through, and the
        // power is removed.
        float ret = amount - this.stacks;
        this.stacks = 0;
        this.removePower();
        return ret;
    }

    public override int defaultStacks(float applierAttack)
    {
        // 30% of the applier's attack, but at least 1: an attack of 20 gives 6.
        return Mathf.Max(1, (int)(applierAttack * 0.3f));
    }

}
