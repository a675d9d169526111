using UnityEngine;

public class abstractAbility : ScriptableObject
{
    public string abilityID;
    public string abilityName;
    public Sprite abilityImage;
    public abilityCastType casttype;
    public float currentCooldown;
    public int skillLevel;

    public void doCoolDown(float seconds) { throw new System.NotImplementedException(); }
    public float getRewardMultiplier(float m) { throw new System.NotImplementedException(); }
    public void onDisactivate() { throw new System.NotImplementedException(); }
    public void onGainedAbility() { throw new System.NotImplementedException(); }
    public string parseDescription() { throw new System.NotImplementedException(); }
    public void reset() { throw new System.NotImplementedException(); }
    public void setAbilityData(AbilityBonusData data) { throw new System.NotImplementedException(); }
}
