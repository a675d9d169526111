using UnityEngine;

public class thorns : power
{
    void Awake()
    {
        this.id = "Thorns";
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
        return Color.green;
    }

    // how this power interact with damage intake
    // thorns return damage to the attacker and halve their stacks
    public override float calculateDamageTaken(float amount, creature source = null)
    {
        // Reflects only when the attacker is known. The incoming damage itself passes unchanged.
        if(source != null)
        {
            source.takeDamage(this.stacks);
            // Halving uses integer division: 9 stacks reflect 9, then 4, 2 and 1, and the power is
            // removed at 0.
            this.stacks /= 2;
            if (this.stacks == 0) this.removePower();
        }
        return amount;
    }

    public override int defaultStacks(float applierAttack)
    {
        // 30% of the applier's attack, but at least 1.
        return Mathf.Max(1, (int)(applierAttack * 0.3f));
    }
}
