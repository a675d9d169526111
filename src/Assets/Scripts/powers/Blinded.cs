using UnityEngine;

public class blinded : power
{
    void Awake()
    {
        this.id = "Blinded";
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
    // how this power is identified on UI
    public override Color getPowerIndicatorColor()
    {
        return Color.white;
    }

    /// <summary>
    /// Every hit is set to 1, whatever its size, and uses a stack. The power is removed once stacks
    /// reach zero.
    /// </summary>
    public override float calculateDamageDealt(float amount)
    {
        this.stacks--;
        if (this.stacks <= 0) this.removePower();
        return 1;
    }
}
