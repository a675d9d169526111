/*
 * Edits stats bonuses on a grid by direction: an x of 1 raises the second stat slot, and an x of
 * -1 raises the first and fourth, each by 30 to 45 percent as a fraction.
 */
using UnityEngine;

public class SpiritForge : skill
{
    private void Start()
    {
        xAmount = new float[] { 30f, 35f, 40f, 45f };
        gridEffects = new int[,] { { 1, 0 }, { -1, 0 } };
        base.Start();
    }

    // Update is called once per frame
    private void Update()
    {
        
    }

    public override void applyStatsBonusToGrid(baseGrid g, int magnitude, int x)
    {
        // Any other x value leaves the grid unchanged.
        if (x == 1)
        {
            float[] bonus = { 0f, xAmount[level - 1] / 100f, 0f, 0f, 0f, 0f };
            g.editStatsBonus(bonus, magnitude);
        }
        else if (x == -1)
        {
            float[] bonus = { xAmount[level - 1] / 100f, 0f, 0f, xAmount[level-1]/100f, 0f, 0f };
            g.editStatsBonus(bonus, magnitude);
        }
    }
}
