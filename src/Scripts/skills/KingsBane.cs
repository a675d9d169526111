/*
 * When a boss spawns, hits it at once with an instant-arrive cross attack for attack times 30 to
 * 240, doubling each level; non-boss spawns are ignored.
 */
using UnityEngine;

public class KingsBane : skill
{
    
    private void Start()
    {
        damageBonus = new float[] { 30f, 60f, 120f, 240f};
        base.Start();
    }

    // Update is called once per frame
    private void Update()
    {
        
    }
    public override void onEnemySpawn(Enemy e)
    {
        base.onEnemySpawn(e);
        if (!e.isBoss) return;
        attackmodifier modifier = this.Owner.getAttackModifier();
        Sprite crossSprite = Resources.Load("bulletEffects/Cross", typeof(Sprite)) as Sprite;
        // Targets the spawned boss's GameObject directly instead of leaving target choice to the
        // owner.
        this.Owner.attackAction(this.Owner.attack * damageBonus[level - 1], modifier, e.gameObject, false, true, false, new bulletEffect(Color.red, specialBulletSpeed, crossSprite, bulletMoveType.instantArrive), 0);
    }
}
