/*
 * Activation gives armor and thorns to each runic in the 3x3 block of friendly grids around the
 * owner, including its own cell.
 */
using UnityEngine;

public class MagicHalo : skill
{
    private void Start()
    {
        damageBonus = new float[]{ 0.3f, 0.4f, 0.5f, 0.6f };
        gridEffects = new int[,] { { 1, 0 }, { -1, 0 }, { 1, 1 }, { -1, -1 }, { 0, 1 }, { 0, -1 }, { 1, -1 }, { -1, 1 }, { 0, 0 } };
        base.Start();
    }

    // Update is called once per frame
    private void Update()
    {
        
    }

    public override void activate()
    {
        for (int i = 0; i < gridEffects.GetLength(0); i++)
        {
            int[] effect = { gridEffects[i, 0], gridEffects[i, 1] };
            int[] source = { this.Owner.placedgrid.x, this.Owner.placedgrid.y };
            // A cell is skipped when either computed coordinate is -1, when it is empty, or when
            // it does not hold a runic.
            int[] affectedGrid = utils.calculateEffectGrid(effect, source);
            if (affectedGrid[0] == -1) continue;
            if (affectedGrid[1] == -1) continue;
            if (gamemanager.friendlyGrids[affectedGrid[0], affectedGrid[1]].placedObject == null) continue;
            if (gamemanager.friendlyGrids[affectedGrid[0], affectedGrid[1]].placedObject is runic == false) continue;
            power p1 = ScriptableObject.CreateInstance("armor") as power;
            // Both powers get the same truncated stacks: attack 25 at level 1 gives 0.3*25 = 7.5,
            // so 7 armor and 7 thorns.
            p1.stacks = (int)(this.damageBonus[level - 1] * this.Owner.attack);
            ((runic)(gamemanager.friendlyGrids[affectedGrid[0], affectedGrid[1]].placedObject)).applyPower(p1);
            // A separate instance is created for each applyPower call, and no source is set on
            // either.
            power p2 = ScriptableObject.CreateInstance("thorns") as power;
            p2.stacks = (int)(this.damageBonus[level - 1] * this.Owner.attack);
            ((runic)(gamemanager.friendlyGrids[affectedGrid[0], affectedGrid[1]].placedObject)).applyPower(p2);
        }
    }
}
