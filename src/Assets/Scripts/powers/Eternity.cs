using UnityEngine;

public class eternity : power
{
    void Awake()
    {
        this.id = "Eternity";
        base.Awake();
        stacktype = StackType.stackable;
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
        return new Color(255, 0, 255);
    }

    // how this power interact with damage intake
    // reduces incoming damage to 1% and uses up a stack
    public override float calculateDamageTaken(float amount, creature source = null)
    {
        // Every hit drops to 1% and uses a stack. Removal only happens below zero, so n stacks
        // cover n+1 hits.
        float newDamage = amount * 0.01f;
        this.stacks--;
        // Removal waits for the owner's next end-of-second cleanup, and hits before then are still
        // reduced.
        if (this.stacks <0) this.removePower();
        return newDamage;
    }
}
