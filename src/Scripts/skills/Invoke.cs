/*
 * Activation advances the cooldown of every owned ability with a skill level above zero by 1 to 4,
 * chosen by level.
 */
using UnityEngine;

public class Invoke : skill
{
    private void Start()
    {
        xAmount = new float[] { 1f, 2f, 3f, 4f};
        base.Start();
    }

    // Update is called once per frame
    private void Update()
    {
        
    }

    public override void activate()
    {
        foreach(abstractAbility ab in playermanager.ownedAbilities)
        {
            if (ab.skillLevel > 0) ab.doCoolDown(xAmount[level - 1]);
        }
    }
}
