/*
 * Race kind that reaches levels 1, 2 and 3 at 1, 2 and 5 members. It multiplies stats 0 to 2 by
 * xAmount[0] (1.5 plus any node x bonus) at level 1, or at level 3 when its tech-tree node's y
 * amount is positive.
 */
using TMPro;
using UnityEngine;

public class Transcendence : abstractKind
{
    protected new void Awake()
    {
        kindtype = kindType.raceKind;
        kindID = "Transcendence"; // Set the name of the kind
        threshold = new int[] { 1, 2, 5 };
        xAmount = new float[] { 1.5f};
        base.Awake();
    }
    public override float getStatsMult(int statIndex)
    {
        // && binds tighter than ||, so the y check applies only to level 3; level 2 always returns
        // 1.
        if (kindLevel == 0 || kindLevel == 2 || kindLevel==3 && relatedKindNode.getYAmount() == 0)
        {
            return 1;
        }
        else if (statIndex == 0 || statIndex == 1 || statIndex ==2)
        {
            return xAmount[0];
        }
        return 1;
    }
    public override bool activated()
    {
        return kindLevel == 1 ||kindLevel==3 && relatedKindNode.getYAmount() > 0 ;
    }

    public override string getKindThresholdString(bool addHighlight = false)
    {
        // A positive node y amount adds the level-3 threshold 5 beside 1.
        if (relatedKindNode.getYAmount() > 0)
        {
            return "1|5";
        }
        return "1";
    }

}
