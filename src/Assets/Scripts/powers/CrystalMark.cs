using UnityEngine;

public class crystalMark : power
{
    void Awake()
    {
        this.id = "crystalMark";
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
        return Color.blue;
    }

    /// <summary>
    /// It mirrors to itself. Beyond its id and color, this class adds no effect of its own.
    /// </summary>
    public override power mirror()
    {
        return this;
    }
}
