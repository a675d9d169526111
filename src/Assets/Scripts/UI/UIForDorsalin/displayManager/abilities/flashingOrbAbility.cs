using UnityEngine;

// Beast's ability: orbs strike random enemies, one orb a level and one more for each extra of the kind's node
public class flashingOrbAbility : abstractAbility
{
    protected void Awake()
    {
        abilityID = "Flashing Orb";
        cooldown = new float[] { 10f, 9f, 8f, 7f };
        xAmount = new float[] { 40f, 60f, 90f, 140f };
        base.Awake();
    }

    public override void cast()
    {
        foreach (Enemy e in gamemanager.pickRandomEnemies(skillLevel + abilityBonusData.extraCount, Vector3.zero, 999f, null))
        {
            e.takeDamage(getAmount());
        }
    }
}
