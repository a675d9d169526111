using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

/// <summary>
/// Base for inventory entries. Each setItem overload does nothing here, so a subclass only reacts
/// to the data types it overrides.
/// </summary>
public class backpackItem : MonoBehaviour
{
    public iconManager itemIcon;
    public iconHolder holder;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    public virtual void setItem(runicData item)
    {

    }
    public virtual void setItem(equipmentData item)
    {

    }

    public virtual void setItem(spoilData data)
    {

    }
    public virtual void setItem(runeData data)
    {

    }
    public virtual void setItem(carddata data)
    {

    }

    public virtual void resetItemInfo()
    {

    }
}
