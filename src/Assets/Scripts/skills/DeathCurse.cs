/*
 * Adds one enslave power to attacks, with 10, 15, 20 or 25 stacks for levels 1 to 4 and the owner
 * as source.
 */
using System.Collections.Generic;
using UnityEngine;

public class DeathCurse : skill
{
    private void Start()
    {
        xAmount = new float[] { 10f, 15f, 20f, 25f };
        base.Start();
    }

    // Update is called once per frame
    private void Update()
    {
        
    }
    public override List<power> getPowerInAttack()
    {
        List<power> p = new List<power>();
        power baseP = ScriptableObject.CreateInstance("enslave") as power;
        baseP.stacks = (int)xAmount[level - 1];
        baseP.source = this.Owner;
        p.Add(baseP);
        return p;
    }
}
