using UnityEngine;

public class Shell : skill
{
    // Start is called before the first frame update
    void Start()
    {
        xAmount = new float[] { 50f, 60f, 70f, 80f };
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public override float calculateDamageTaken(float damage)
    {
        // Below half health, damage is cut by 50 to 80%. At level 1, 100 damage becomes 50.
        if (this.Owner.currentHealth < this.Owner.health / 2f) { return (damage * (100f - xAmount[level - 1]) / 100f); }
        return damage;
    }
}
