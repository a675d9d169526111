/*
 * Activation does nothing; when the skill is applied to a runic, the owner gets an intangible
 * power with no stacks or source set here.
 */
using UnityEngine;

public class FlyingWatchtower : skill
{
    private void Start()
    {
        specialBulletSpeed = 10f;
        base.Start();  
    }

    // Update is called once per frame
    private void Update()
    {
        
    }

    public override void activate()
    {
        
    }
    public override void onAppliedToRunic()
    {
        power intang = ScriptableObject.CreateInstance("intangible") as power;
        this.Owner.applyPower(intang);
    }
}
