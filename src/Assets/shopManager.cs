/*
 * Spawns a row of shop slots 18 units apart on Start, then rolls an offer for each one. refresh
 * rerolls every slot, and releasing the D key also calls it.
 */
using System.Collections.Generic;
using UnityEngine;

public class shopManager : MonoBehaviour
{
    public int itemNumber = 5;
    public List<shopSlot> slots = new List<shopSlot>();
    public shopSlot slot;
    
    private Vector3 startPoint;
    public runicsAtlas theAtlas;
    // Start is called before the first frame update
    void Start()
    {
        // This uses integer division: with 5 slots the row starts at x = -36, giving positions
        // -36, -18, 0, 18 and 36.
        startPoint = new Vector3(-(itemNumber-1)/2*18,0,0);
        Vector3 startingPoint = startPoint;
        for (int i = itemNumber-1; i >= 0; i--){
            shopSlot s = Instantiate(slot,startingPoint,Quaternion.identity,this.transform);
            s.theAtlas = theAtlas;
            s.transform.localPosition = startingPoint;
            slots.Add(s);
            startingPoint += new Vector3(18,0,0);
        }
        refresh();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp("d")){
            refresh();
        }
    }

    public void refresh(){
        foreach (shopSlot item in slots)
        {
            // Slots hidden after a purchase are shown again before their new roll.
            item.gameObject.SetActive(true);
            item.refreshSlot();
        }
    }
}
