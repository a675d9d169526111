using UnityEngine;

public class destructionEye : power
{
    void Awake()
    {
        this.id = "destructionEye";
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
        return new Color(255, 0, 255);
    }

    public override float calculateDamageDealt(float amount)
    {
        if (this.stacks < 0) this.removePower();
        // Damage is multiplied by the stack count, and stacks are never used up. With 0 stacks the
        // hit deals 0.
        return amount * this.stacks;
    }
}
