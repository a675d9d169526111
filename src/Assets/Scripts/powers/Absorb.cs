using UnityEngine;

public class absorb : power
{
    void Awake()
    {
        this.id = "Absorb";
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

    public override void triggerEndOfSecond()
    {

    }

    // how this power is identified on UI
    public override Color getPowerIndicatorColor()
    {
        return Color.green;
    }

    // how this power interact with damage intake
    // absorb caps each attack at 10% of max health
    public override float calculateDamageTaken(float amount, creature source = null)
    {
        // Hits under 10% of max health pass unchanged and cost no stack. With 200 max health, a
        // hit of 50 becomes 20 and uses one stack.
        if (amount < owner.getMaxHealth() * 0.1f || this.stacks <= 0) { return amount; }

        amount = owner.getMaxHealth() * 0.1f;
        this.stacks--;
        if (this.stacks <= 0) this.removePower();

        return amount;
    }

}
