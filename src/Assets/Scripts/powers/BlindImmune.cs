using UnityEngine;

public class blindImmune : power
{
    void Awake()
    {
        this.id = "blindImmune";
        base.Awake();
        isDebuff = false;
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
        return Color.black;
    }

    // applied blindness is nullified
    public override power modifyAppliedPower(power p)
    {
        // Null comes back as null. Only Blinded applications are dropped, and every other power
        // passes unchanged.
        if(p == null) { return null; }
        if(p.id == "Blinded") { return null; }
        return p;
    }

    public override power mirror()
    {
        // It mirrors to the same instance, not a copy.
        return this;
    }
}
