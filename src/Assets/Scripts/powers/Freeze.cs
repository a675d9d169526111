using UnityEngine;

public class freeze : power
{
    void Awake()
    {
        this.id = "Freeze";
        base.Awake();
        isDebuff = true;
        // As a unique power, applying it again keeps the higher stack count instead of adding.
        this.stacktype = StackType.unique;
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
        gameManager.authorizePrint(this.id + this.stacks);
        // One stack is lost each second. Removal happens only below zero, so 10 stacks last 11
        // seconds.
        this.stacks--;
        gameManager.authorizePrint(this.stacks.ToString());
        if (this.stacks < 0) this.removePower();
    }

    //slows movement by one percent per stack, but for at most 66%
    public override float calcMovementMult(float movement)
    {
        // 30 stacks give 0.7 times the movement. From 66 stacks on, the slow stays at 0.34 times.
        int freezeStack = Mathf.Min(66, this.stacks);
        return movement * (1 - (((float)freezeStack) / 100));
    }

    // how this power is identified on UI
    public override Color getPowerIndicatorColor()
    {
        return Color.blue;
    }

    public override int defaultStacks(float applierAttack)
    {
        // Always 10, whatever the applier's attack.
        return 10;
    }
}
