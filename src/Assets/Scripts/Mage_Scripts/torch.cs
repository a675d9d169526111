using System.Collections.Generic;
using UnityEngine;

public class torch : skill
{
    // Start is called before the first frame update
    void Start()
    {
        xAmount = new float[] { 5, 10, 15, 20 };
        damageBonus = new float[] {0.15f ,0.20f ,0.25f ,0.30f };
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
    }
    public override List<power> getPowerInAttack()
    {
        List<power> powers = new List<power>();
        power p = ScriptableObject.CreateInstance<burn>();
        // Burn stacks scale with owner attack. At level 2 with attack 40 this gives 0.20*40+10 =
        // 18, truncated to int.
        p.stacks = (int)(damageBonus[level-1]*Owner.attack+xAmount[level - 1]);
        p.source = Owner;
        powers.Add(p);
        return powers;
    }
}
