using UnityEngine;

public class Blessing : skill
{
    void Start()
    {
        type = SkillTriggerType.passive;
        float[] tmp = {2,4,8,16};
        healAmount = tmp;
        xAmount = tmp;
        float[] tmp2 = {0.01f,0.01f,0.01f,0.01f};
        healBonus = tmp2;
        base.Start();
    }

    void Update()
    {
        
    }

    public override void triggerEndOfSec(){
        foreach (runic item in playermanager.ownedRunics)
        {
            item.heal(healAmount[level-1]+Owner.health*healBonus[level-1]);
        }
    }
}
