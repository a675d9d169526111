using UnityEngine;

public class RapidShot : skill
{
    void Start()
    {
        float[] atk = { 4f, 5f, 6f, 7f};
        damageBonus = atk;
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
        this.Owner.attackAction(this.Owner.attack * damageBonus[level - 1], modifier, null,true, false, false, new bulletEffect(Color.green, 30f), 0);
    }
}
