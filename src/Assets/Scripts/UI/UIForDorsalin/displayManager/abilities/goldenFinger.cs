using UnityEngine;

// Human's ability: passive, every reward is raised by a share
public class goldenFinger : abstractAbility
{
    protected void Awake()
    {
        abilityID = "Golden Finger";
        casttype = abilityCastType.passive;
        xAmount = new float[] { 20f, 40f, 60f };    // percent more reward
        base.Awake();
    }

    public override float getRewardMultiplier(float m)
    {
        return m * (1 + (getAmount() + abilityBonusData.yAmount) / 100);
    }
}
