using UnityEngine;

public class RapidShot : skill
{
    void Start()
    {
        damageBonus = new float[] { 4f, 5f, 6f, 7f};
        specialBulletSpeed = 30f;
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void activate()
    {
        attackmodifier modifier = this.Owner.getAttackModifier();
        // One shot at 4 to 7 times attack by level, with no extra powers.
        this.Owner.attackAction(this.Owner.attack * damageBonus[level - 1], modifier, null,true, false, false, new bulletEffect(Color.green, 30f), 0);
    }
}
