using System.Collections.Generic;
using UnityEngine;

public class sellGrid : baseGrid
{
    // Start is called before the first frame update
    void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Placing an object here sells it straight away: sell price paid out, object removed, and
    /// dropped from ownedRunics.
    /// </summary>
    public override void acceptObject(placeableObject po)
    {
        base.acceptObject(po);
        sellObject(po);
    }
    public void sellObject(placeableObject po)
    {
        playermanager.getCash(po.calculateSellPrice());
        po.remove();
        playermanager.ownedRunics.Remove(po);
    }

}
