/*
 * Grants a fixed 1.5 in the fifth attack-grantee slot for attacks and gives them an orange bullet
 * effect at speed 8; Update does nothing.
 */
using UnityEngine;

public class BreathOfDestruction : skill
{
    
    private void Awake()
    {
        Start();  
        hasAttackGrantees = true;
        specialAttackGrantee = new float[] { 0f,0f,0f,0f,1.5f,0f};
        specialBulletSpeed = 8f;
    }
    private void Update()
    {
        
    }

    public override float[] getAttackGranteeBonus()
    {
        return specialAttackGrantee;
    }
    public override bulletEffect getBulletEffect()
    {
        return (new bulletEffect(new Color(1f, 106f / 255f, 0f), 8f));
    }
}
