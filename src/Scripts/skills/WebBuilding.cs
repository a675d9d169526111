/*
 * On each enemy spawn, a boss always, and another enemy with a 25 to 40 percent chance by level,
 * takes a white attack for attack times 3 to 6 carrying stun, vulnerable and weak, each with 3 to
 * 12 stacks.
 */
using UnityEngine;

public class WebBuilding : skill
{
    void Start()
    {
        damageBonus = new float[] { 3f, 4f, 5f, 6f};
        xAmount = new float[] { 3, 6, 9, 12};
        yAmount = new float[] { 25f, 30f, 35f, 40f };
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public override void onEnemySpawn(Enemy e)
    {
        base.onEnemySpawn(e);
        // A non-boss returns when the roll is at or above the chance, so at level 1 only rolls
        // below 0.25 proceed.
        if ((!e.isBoss) && (Random.Range(0f, 1f) >= yAmount[level - 1]/100f)) return;
        power p1 = ScriptableObject.CreateInstance("stun") as power;
        p1.stacks = (int)xAmount[level - 1];
        p1.source = this.Owner;
        attackmodifier modifier = this.Owner.getAttackModifier();
        modifier.powerApplied.Add(p1);
        power p2 = ScriptableObject.CreateInstance("vulnerable") as power;
        p2.stacks = (int)xAmount[level - 1];
        p2.source = this.Owner;
        modifier.powerApplied.Add(p2);
        power p3 = ScriptableObject.CreateInstance("weak") as power;
        p3.stacks = (int)xAmount[level - 1];
        p3.source = this.Owner;
        modifier.powerApplied.Add(p3);
        this.Owner.attackAction(this.Owner.attack * damageBonus[level - 1], modifier, e.gameObject, false, true, false, new bulletEffect(Color.white, 5f), 0);
    }
}
