using UnityEngine;

// Dark's ability: lays a random negative power on every enemy
public class SpacialCurse : abstractAbility
{
    protected void Awake()
    {
        abilityID = "Spacial Curse";
        cooldown = new float[] { 20f, 16f, 12f };
        xAmount = new float[] { 3f, 5f, 8f };    // stacks
        base.Awake();
    }

    // Dark gives the node's x amount itself (0 without a node), not 1 + x
    public override float getMultiplier()
    {
        return 1 + abilityBonusData.multiplier;
    }

    public override void cast()
    {
        foreach (Enemy e in allEnemies())
        {
            power p = runicsAtlas.negativePowers[Random.Range(0, runicsAtlas.negativePowers.Count)].makecopy();
            p.stacks = (int)(getAmount() + abilityBonusData.yAmount);
            e.applyPower(p);
        }
    }
}
