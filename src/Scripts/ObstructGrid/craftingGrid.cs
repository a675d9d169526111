using System.Collections.Generic;
using UnityEngine;

public class craftingGrid : baseGrid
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
    public override void acceptObject(placeableObject po)
    {
        base.acceptObject(po);
    }
    /// <summary>
    /// Pays out the sell price and drops po from ownedRunics. Destroy only removes the GameObject
    /// at the end of the frame.
    /// </summary>
    public void craftObject(placeableObject po)
    {
        playermanager.getCash(po.calculateSellPrice());
        Destroy(po.gameObject);
        playermanager.ownedRunics.Remove(po);
    }

    
   
}
