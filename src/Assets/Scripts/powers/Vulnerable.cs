using UnityEngine;

public class vulnerable : power
{
    void Awake()
    {
        this.id = "Vulnerable";
        base.Awake();
        isDebuff = true;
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

    public override void triggerEndOfSecond()
    {

    }

    // how this power is identified on UI
    public override Color getPowerIndicatorColor()
    {
        return Color.red;
    }

    // how this power interact with damage intake
    // vulnerable multiplies incoming damage by 1.5 plus one percent per stack
    public override float calculateDamageTaken(float amount, creature source = null)
    {
        // 20 stacks give 1.7 times the damage. The stack is used up after the bonus is read.
        float newdamage = amount * (1.5f + ((float)this.stacks / 100));
        this.stacks--;
        if (this.stacks < 0) this.removePower();
        return newdamage;
    }
}
