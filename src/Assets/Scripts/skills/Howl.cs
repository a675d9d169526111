/*
 * Activation gives focus stacks to each runic in the 3x3 block of friendly grids centred on the
 * owner, including the owner's own cell.
 */
using UnityEngine;

public class Howl : skill
{
    private void Start()
    {
        xAmount = new float[] { 3f, 4f, 5f, 6f };
        gridEffects = new int[,] { { 1, 0 }, { -1, 0 },{1,1 },{-1,-1 },{0,1 },{0,-1 },{1,-1},{-1,1 },{0,0 } };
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
            // it holds something other than a runic.
            int[] affectedGrid = utils.calculateEffectGrid(effect, source);
            if (affectedGrid[0] == -1) continue;
            if (affectedGrid[1] == -1) continue;
            if (gamemanager.friendlyGrids[affectedGrid[0], affectedGrid[1]].placedObject == null) continue;
            if (gamemanager.friendlyGrids[affectedGrid[0], affectedGrid[1]].placedObject is runic == false) continue;
            power p = ScriptableObject.CreateInstance("focus") as power;
            // Each runic gets its own new power with 3 to 6 stacks by level, and no source is set.
            p.stacks = (int)xAmount[level - 1];
            ((runic)gamemanager.friendlyGrids[affectedGrid[0], affectedGrid[1]].placedObject).applyPower(p);
        }
    }
}
