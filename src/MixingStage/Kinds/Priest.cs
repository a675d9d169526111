/*
 * Priest kind that multiplies the overheal multiplier by 2, 3 or 4 by level and passes it through
 * unchanged at level 0.
 */
using UnityEngine;
using TMPro;
public class Priest : abstractKind
{
    protected void Awake()
    {
        kindID = "Priest";
        xAmount = new float[] { 2, 3, 4 };
        threshold = new int[] { 2, 3, 4 };
        base.Awake();
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override float calculateOverhealAmount(float multiplier)
    {
        if(kindLevel == 0)
        {
            return multiplier;
        }
        // Level 2 turns a multiplier of 1.5 into 1.5 * 3 = 4.5.
        return multiplier * xAmount[kindLevel - 1];

    }
}
