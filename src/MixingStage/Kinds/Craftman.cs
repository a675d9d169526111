/*
 * Craftman kind that lets a runic merge in pairs when its star is at most a per-level limit and
 * adds a per-level amount to entry 4 of the global stats. After each level recalculation it keeps
 * asking the player manager to merge owned runics until none merge.
 */
using UnityEngine;
using TMPro;
public class Craftman : abstractKind
{
    protected void Awake()
    {
        kindID = "Craftman";
        xAmount = new float[] { 0.1f, 0.15f, 0.2f };
        yAmount = new float[] { 1f,2f,3f };
        threshold = new int[]{ 2, 4, 5 };
        base.Awake();

    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public override bool canMergeBy2(runic r)
    {
        if (kindLevel == 0)
        {
            return false;
        }
        // Level 2 reads yAmount[1] = 2, so runics of star 2 or less qualify; level 0 allows none.
        return r.star <= yAmount[kindLevel - 1];
    }
    public override void calculateKindLevel()
    {
        base.calculateKindLevel();
        if(playermanager == null)
        {
            playermanager = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
        }
        // After any successful merge the scan restarts from the first owned runic. It stops only
        // after a full pass in which findEquivalents returns false for each runic.
        bool merged = true;
        while(merged)
        {
            merged = false;
            foreach(runic r in playermanager.ownedRunics)
            {
                merged |= playermanager.findEquivalents(r);
                if(merged)
                {
                    break;
                }
            }
        }
    }
    public override float[] calcGlobalStatsBonus(float[] stats)
    {
        if (kindLevel == 0)
        {
            return stats;
        }
        stats[4] += xAmount[kindLevel - 1];
        return stats;
    }
}
