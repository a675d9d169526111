/*
 * Skill that grants a fixed attack-grantee bonus through getAttackGranteeBonus: a six-slot array
 * with only slot 3 set.
 */
using UnityEngine;

public class Befall : skill
{
    void Awake()
    {
        specialAttackGrantee = new float[]{0,0,0,1,0,0};
        xAmount = new float[]{1,2,3,4};
        specialBulletSpeed = 10;
        Start();
        hasAttackGrantees = true;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override float[] getAttackGranteeBonus(){
        // Returns the stored array itself, so a caller that edits it changes this skill's bonus.
        return specialAttackGrantee;
    }

}
