/*
 * Fills the backpack panel. Each getItem overload counts the item, instantiates an entry under
 * contents and fills it; runic, equipment and optionally rune entries also get a DragGameCommand
 * that spawns the matching world prefab. When needExpansion is set, increaseItemCount grows the
 * contents area by one row each time the visible grid overflows, and removeAllItems clears the
 * entries and restores the base layout.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class itemPanel : MonoBehaviour
{
    List<GameObject> scrollList = new List<GameObject>();
    List<Toggle> toggles = new List<Toggle>();
    private GameObject to;
    private GameObject sv;
    private GameObject im;
    private GameObject toggle;
    /// <summary>
    /// Unexpanded position and height that resetPosition puts back.
    /// </summary>
    public Vector3 basePosition = new Vector3(0, -37, 0);
    public float Baseheight = 102;

    public float expandRowSizeAdder = 10;
    public float expandRowYMult = 2.5f;

    public GameObject contents;
    public GameObject spoilsItem;
    public GameObject runesItem;

    public GameObject runicitem;
    public GameObject equipmentItem;
    public GameObject placableobject;
    public GameObject equipment;
    public GameObject rune;
    GameObject scrollView;
    Toggle Switch;

    public int itemsCount = 0;

    public int cols;
    public int screenRows;
    public int expandedRows = 0;
    public bool needExpansion = false;

    // Start is called before the first frame update
    public void Start()
    {
        CreateKnapsack();
    }

    public void CreateKnapsack()
    {
    }

    public void getItem(spoilData sd)
    {
        increaseItemCount();

        GameObject item = Instantiate(spoilsItem, contents.transform);
        item.GetComponent<spoilItem>().setItem(sd);
    }

    public GameObject getItem(runeData rd, bool dragable = false, bool destruct = false)
    {
        if (!destruct) increaseItemCount();

        GameObject item = Instantiate(runesItem, contents.transform);

        if (dragable)
        {
            new DragGameCommand(item, rune, 0, () => { });
        }

        item.GetComponent<runeItem>().setItem(rd);

        // destruct skips counting, fills a throwaway entry, destroys it and returns the rune
        // prefab instead of the entry.
        if (destruct)
        {
            GameObject.Destroy(item.gameObject);
            return rune;
        }

        return item;
    }

    public void getItem(runicData rd)
    {
        increaseItemCount();
        GameObject item = Instantiate(runicitem, contents.transform);
        new DragGameCommand(item, placableobject, 0, () => { });
        item.GetComponent<runicItem>().setItem(rd);
    }

    public void getItem(equipmentData ed)
    {
        increaseItemCount();

        GameObject item = Instantiate(equipmentItem, contents.transform);
        new DragGameCommand(item, equipment, 0, () => { });
        item.GetComponent<equipmentItem>().setItem(ed);
    }

    public void increaseItemCount()
    {
        itemsCount++;

        if (needExpansion)
        {
            // Example with cols 5, screenRows 2 and expandedRows 0: the 11th item exceeds 10, so
            // expandedRows becomes 1, contents moves down 10 × 2.5 = 25 to y -62 and grows to
            // height 112; the next row is added at item 16.
            if (itemsCount > cols * (screenRows + expandedRows))
            {
                expandedRows++;
                contents.transform.localPosition = basePosition + new Vector3(0, expandRowSizeAdder * expandRowYMult * -1 * expandedRows, 0);
                contents.GetComponent<RectTransform>().sizeDelta = new Vector2(contents.GetComponent<RectTransform>().sizeDelta.x, Baseheight + expandRowSizeAdder * expandedRows);
            }
            else if (itemsCount < cols * screenRows)
            {
                resetPosition();
            }
        }
    }

    public void resetPosition()
    {
        contents.transform.localPosition = basePosition;
        contents.GetComponent<RectTransform>().sizeDelta = new Vector2(contents.GetComponent<RectTransform>().sizeDelta.x, Baseheight);
    }

    public void removeAllItems()
    {
        itemsCount = 0;
        expandedRows = 0;
        resetPosition();

        Transform c = contents.transform;
        // Destroy takes effect at the end of the frame, so childCount stays fixed and every child
        // is reached.
        for (int i = 0; i < c.childCount; i++)
        {
            GameObject.Destroy(c.GetChild(i).gameObject);
        }
    }
}
