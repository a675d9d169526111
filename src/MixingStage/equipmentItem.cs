using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;
public class equipmentItem: backpackItem
{
    public equipmentData itemInfo;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Stores the data first, because resetItemInfo builds the icon from itemInfo.
    /// </summary>
    public override void setItem(equipmentData item)
    {
        itemInfo = item;
        resetItemInfo();
    }
    public override void resetItemInfo()
    {
        holder.generateIcon(itemInfo);
    }
}
