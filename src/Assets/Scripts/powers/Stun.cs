using UnityEngine;

public class stun: power
{
    void Awake()
    {
        this.id = "Stun";
        base.Awake();
        isDebuff = true;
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
        gameManager.authorizePrint(this.stacks.ToString());
        this.stacks--;
        // Removal happens only below zero, so n stacks stun for n+1 seconds.
        if (this.stacks < 0) this.removePower();
    }

    public override bool getAvailability()
    {
        // While this power is held, the owner never attacks.
        return false;
    }

    // how this power is identified on UI
    public override Color getPowerIndicatorColor()
    {
        return Color.yellow;
    }
}
