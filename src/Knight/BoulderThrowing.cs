using UnityEngine;

public class BoulderThrowing : skill
{
    void Awake()
    {
        skillID = "BoulderThrowing";
        xAmount = new float[]{-0.2f,-0.2f,-0.2f,-0.2f};
        yAmount = new float[]{4,5,6,7};
        type = SkillTriggerType.passive;
        hasStatsBonus = true;
        Start();
    }

    public override attackmodifier editModifier(attackmodifier modifier){
        float k = yAmount[level-1];
        float b = Owner.getSkillBoost();
        if (b > Elemental.vitalityBuffThresholds[0]){k+=1;}
        if (b > Elemental.vitalityBuffThresholds[1]){k+=1;}
        if (b > Elemental.vitalityBuffThresholds[2]){k=10;}
        modifier.specialAttackGrantee[5] += Mathf.Min(k,9.99f);
        return modifier;
    }

    public override float getAttackSpeedBonus(){
        return statsBonus[(int)sbm.armor]+xAmount[level-1];
    }
    public override bulletEffect getBulletEffect(){return new bulletEffect(new Color32(191,71,0,255),8);}

    public override void activate()
    {
        float amount = 20;
        abstractKind e = (abstractKind)playermanager.kindsList["Elemental"];
        if (e != null){
            amount *= e.xAmount[e.kindLevel];
        }
        playermanager.setElementVitality(amount + playermanager.elementVitality);
    }
}
