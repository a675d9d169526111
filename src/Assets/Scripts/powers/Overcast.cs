using UnityEngine;

public class overcast : power
{
    void Awake()
    {
        this.id = "Overcast";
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
        return Color.black;
    }

    // how this power interact with damage intake
    // increases incoming damage by one percent per stack
    public override float calculateDamageTaken(float amount, creature source = null)
    {
        // 20 stacks give 1.2 times the damage. Stacks are never used up by hits.
        return amount * (1 + ((float)this.stacks / 100));
    }
}
