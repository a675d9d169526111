using UnityEngine;

public class Invoke : skill
{
    private void Start()
    {
        float[] val = { 1f, 2f, 3f, 4f};
        xAmount = val;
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
