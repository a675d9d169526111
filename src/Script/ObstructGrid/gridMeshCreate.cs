/*
 * Builds the board's cell grids by cloning a cell prefab into a width-by-height layout under
 * parentTran, offsetting each clone from a start corner by its own cell size. The create* methods
 * each pick a prefab, a start corner and a size, install one of the two per-cell setup callbacks
 * in gridEvent, and return m_grids. CreateGrid fills m_grids cell by cell, and every CreateMesh
 * call replaces it with a fresh array. ClearMesh destroys the cells of the latest array only, so
 * callers that need an older board must keep the array they were given. createSpecial places its
 * cells at fixed points and keeps them out of m_grids.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class gridMeshCreate : MonoBehaviour
{
    [Serializable]
    public class MeshRange
    {
        public int widght;
        public int height;
    }


    /// <summary>
    /// Board size used only by the CreateMesh overload without explicit sizes; a zero on either
    /// side makes it build nothing.
    /// </summary>
    public MeshRange meshRange;
    public Vector3 startPos;
    public Transform parentTran;
    public GameObject gridPre;
    public GameObject shopGrid;
    public GameObject[] specialGrids;
    public Color OrinalColor;

    private baseGrid[,] m_grids;
    public baseGrid[,] MeshGridData => m_grids;
    /// <summary>
    /// Fixed lower-left corners for each board, in world units; shopGrid places its items at z
    /// -0.2, just in front of these -0.1 cells.
    /// </summary>
    Vector3 friendlyStartPos = new Vector3(-15.75f, -7f, -0.1f);
    Vector3 enemyStartPos = new Vector3(1.75f, -7f, -0.1f);
    Vector3 shopStartPos = new Vector3(-8.75f, 13f, -0.1f);
    Vector3 specStartPos = new Vector3(-15.75f, -12.5f, -0.1f);
    /// <summary>
    /// Called on every cell CreateGrid makes; the create* methods overwrite it before building, so
    /// it holds the setup for the latest board.
    /// </summary>
    public Action<baseGrid> gridEvent;
    void Start()
    {
        // Reads the prefab's shared material, so this is the color before any per-cell material is
        // changed; the hover callbacks later overwrite it.
        OrinalColor = gridPre.GetComponent<Renderer>().sharedMaterial.GetColor("_Color");
    }

    public void CreateMesh(GameObject grid,Vector3 desiredStartPos, bool isValid)
    {
        startPos = desiredStartPos;
        
        // A zero size leaves m_grids holding the previous board, even though startPos has already
        // moved.
        if (meshRange.widght == 0 || meshRange.height == 0)
            return;
        m_grids = new baseGrid[meshRange.widght,meshRange.height];
        for (int i = 0; i < meshRange.widght; i++)
        {
            for (int j = 0; j < meshRange.height; j++)
            {
                // Stamping x and y on the prefab before CreateGrid clones it gives each clone its
                // own coordinates, since Instantiate copies the component's fields.
                grid.GetComponent<baseGrid>().y = j;
                grid.GetComponent<baseGrid>().x = i;
                CreateGrid( i, j, isValid, grid);
               


            }
        }

       
    }
    /// <summary>
    /// Same layout with explicit sizes; height comes before width, so createShop's 1, 6 gives a
    /// single row of six cells along x.
    /// </summary>
    public void CreateMesh(GameObject grid, Vector3 desiredStartPos, int height,int width, bool isValid)
    {
        startPos = desiredStartPos;

        if (width == 0 || height == 0)
            return;
        m_grids = new baseGrid[width, height];
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                CreateGrid( i, j, isValid, grid);
  

            }
        }


    }
    public void CreateGrid(int row, int column, bool isValid, GameObject g)
    {
       
        
        // Setting the flag on the template before Instantiate is what makes the clone inherit it;
        // baseGrid.Start reads it to tint valid cells.
        g.GetComponent<baseGrid>().isValidGrid=isValid;
        GameObject grid = Instantiate(g, parentTran);
        baseGrid gridScript = grid.GetComponent<baseGrid>();
        // row advances along x and column along y; for example, with a cell width of 2 and
        // startPos.x of -15.75, row 3 sits at x = -9.75.
        var x = startPos.x + gridScript.gridWidght * row;
        var y = startPos.y + gridScript.girdHeight * column;
        grid.transform.position = new Vector3(x, y, startPos.z);
        m_grids[row, column] = gridScript;
        // Runs the board-specific setup on the new cell right after it is placed and stored.
        gridEvent?.Invoke(gridScript);
    }
    /// <summary>
    /// Places one cell at an exact world point and returns it without storing it in m_grids, so
    /// ClearMesh does not remove it.
    /// </summary>
    public baseGrid CreateSpecialGrid( Vector3 place, bool isValid, GameObject g)
    {


        g.GetComponent<baseGrid>().isValidGrid = isValid;
        GameObject grid = Instantiate(g, parentTran);
         baseGrid gridScript = grid.GetComponent<baseGrid>();
       
        grid.transform.position = place;
        return gridScript;
    }

    public void ClearMesh()
    {
        if (m_grids == null || m_grids.Length == 0)
            return;

        foreach (var element in m_grids)
        {
            if (element != null)
                Destroy(element.gameObject);
        }

        // Nulls the entries of the same array the create* methods returned, so callers holding it
        // also see the cells gone.
        Array.Clear(m_grids, 0, m_grids.Length);
    }

    public baseGrid[,] createFriendly()
    {
        gridEvent = FriendlyGridEvent;
        CreateMesh(gridPre, friendlyStartPos, true);
        // Marks up to five random cells as mines, using type i for each i below
        // playerManager.miningAbility. Two picks can hit the same cell, and then the later type
        // wins. Indices 0 to 4 require a board of at least 5 by 5. baseGrid.Start runs later and
        // draws the marker.
        for (int i = 0; i < 5; i++)
        {
            if (playerManager.miningAbility > i)
                m_grids[UnityEngine.Random.Range(0, 5), UnityEngine.Random.Range(0, 5)].GetComponent<baseGrid>().mineType = i;

        }
      
        return m_grids;
    }
    public baseGrid[,] createEnemy()
    {
        gridEvent = EnemyGridEvent;
        CreateMesh(gridPre, enemyStartPos, false);
        return m_grids;
        
    }
    public baseGrid[,] createShop()
    {
        gridEvent = EnemyGridEvent;
        // Shop cells use the shopGrid prefab with the same red, blocked setup as enemy cells.
        CreateMesh(this.shopGrid, shopStartPos, 1,6, false);
        return m_grids;

    }
    public baseGrid[,] createSpec(int rows = 1)
    {
        gridEvent = EnemyGridEvent;
        // Starts 3.5 units below specStartPos; each requested row is ten cells wide, and rows
        // stack upward along y.
        CreateMesh(gridPre, specStartPos - new Vector3(0, 3.5f, 0), rows,10, false);
        return m_grids;

    }
    public List<baseGrid> createSpecial()
    {
        List<baseGrid> ret = new List<baseGrid>();
        // Needs at least six prefabs in specialGrids; entries 3 and 4 are each cloned three times
        // and entry 5 once, for ten cells in all.
        ret.Add(CreateSpecialGrid(new Vector3(15.75f, 13f, -0.1f), false, specialGrids[0]));
        ret.Add(CreateSpecialGrid(new Vector3(-19.25f, 13f, -0.1f), false, specialGrids[1]));
        ret.Add(CreateSpecialGrid(new Vector3(-15.75f, 13f, -0.1f), false, specialGrids[2]));
        ret.Add(CreateSpecialGrid(new Vector3(-28f, 4.5f, -0.1f), false, specialGrids[3]));
        ret.Add(CreateSpecialGrid(new Vector3(-24.5f,4.5f, -0.1f), false, specialGrids[3]));
        ret.Add(CreateSpecialGrid(new Vector3(-21f, 4.5f, -0.1f), false, specialGrids[3]));
        ret.Add(CreateSpecialGrid(new Vector3(-28f, -4.5f, -0.1f), false, specialGrids[4]));
        ret.Add(CreateSpecialGrid(new Vector3(-24.5f, -4.5f, -0.1f), false, specialGrids[4]));
        ret.Add(CreateSpecialGrid(new Vector3(-21f, -4.5f, -0.1f), false, specialGrids[4]));
        ret.Add(CreateSpecialGrid(new Vector3(-24.5f, 0, -0.1f), false, specialGrids[5]));

        return ret;

    }

    private void FriendlyGridEvent(baseGrid grid)
    {
        // isDeact is fixed per board: false here gives white, unblocked cells, while
        // EnemyGridEvent uses true for red, blocked ones.
        var isDeact = false;
        grid.color = isDeact ? Color.red : Color.white;
        grid.isHinder = isDeact;
        grid.OnClick = () =>
        {
            // A click turns the cell blue only when it is not blocked.
            if (!grid.isHinder)
                grid.color = Color.blue;
        };
        grid.OnHover = () =>
        {
            // Saves the cell's own material color before the cell shows yellow.
            OrinalColor = grid.GetComponent<Renderer>().material.color;
            grid.color = Color.yellow;
        };
        grid.OnExit = () =>
        {
        };
    }
    private void EnemyGridEvent(baseGrid grid)
    {
        var isDeact = true;
        grid.color = isDeact ? Color.red : Color.white;
        grid.isHinder = isDeact;
        grid.OnClick = () =>
        {
            if (!grid.isHinder)
                grid.color = Color.blue;
        };
        grid.OnHover = () =>
        {
            OrinalColor = grid.GetComponent<Renderer>().material.color;
            grid.color = Color.yellow;
        };
        grid.OnExit = () =>
        {
        };
    }
}
