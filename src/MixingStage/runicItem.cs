using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;
public class runicItem : backpackItem
{
    public runicData itemInfo;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// itemInfo must be assigned before resetItemInfo, which renders the icon from it.
    /// </summary>
    public override void setItem(runicData item)
    {
        itemInfo = item;
        resetItemInfo();
    }
    public override void resetItemInfo()
    {
        holder.generateIcon(itemInfo);
        
    }
}
