using UnityEngine;

public class intangible : power
{
    void Awake()
    {
        this.id = "Intangible";
        base.Awake();
        isDebuff = false;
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
        return Color.grey;
    }

    public override bool getAccessibility()
    {
        // Stacks are never used up here, so the owner stays inaccessible until this power is
        // removed.
        return false;
    }
}
