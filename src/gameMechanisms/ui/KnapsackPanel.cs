/*
 * Sets up the knapsack UI. On Start it finds the scroll view and switch toggle, then turns every
 * entry already under each ScrollRect's Viewport/Content into a drag source that spawns
 * placableobject and switches the toggle on when a drag ends. Adding and clearing items is passed
 * to contentPanel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KnapsackPanel : MonoBehaviour
{
    List<GameObject> scrollList = new List<GameObject>();
    List<Toggle> toggles = new List<Toggle>();
    private GameObject to;
    private GameObject sv;
    private GameObject im;
    private GameObject toggle;

    public GameObject runicitem;
    public GameObject equipmentItem;
    public GameObject placableobject;
    public GameObject equipment;

    public itemPanel contentPanel;
    GameObject scrollView;
    Toggle Switch;

    // Start is called before the first frame update

    public GameObject[] contents;
    public void Start()
    {
        scrollView = transform.Find("GameObject/ScrollGroup/Scroll View").gameObject;
        Switch = transform.Find("GameObject/BG/Switch").GetComponent<Toggle>();
        Image SwitchImage = transform.Find("GameObject/BG/Switch/Background/Arrow").GetComponent<Image>();

        CreateKnapsack();
    }

    public void CreateKnapsack()
    {
        // true includes inactive scroll rects, so hidden tabs are wired as well.
        ScrollRect[] scrollRects = transform.Find("GameObject/ScrollGroup").GetComponentsInChildren<ScrollRect>(true);
        for (int i = 0; i < scrollRects.Length; i++)
        {
            scrollList.Add(scrollRects[i].gameObject);
            Transform content = scrollRects[i].transform.Find("Viewport/Content");
            for (int j = 0; j < content.childCount; j++)
            {
                // The command attaches event triggers to the entry and its scroll view itself, so
                // the object need not be kept; j becomes its index.
                new DragGameCommand(content.GetChild(j).gameObject, placableobject, j, () =>
                {
                    this.Switch.isOn = true;
                });
            }
        }

        for (int i = 0; i < toggles.Count; i++)
        {
            // Copied so each listener keeps its own index rather than the loop variable's final
            // value.
            int _i = i;
            toggles[i].onValueChanged.RemoveAllListeners();
            toggles[i].onValueChanged.AddListener((arg) =>
            {
                scrollList[_i].SetActive(arg);
            });
        }
    }

    public void getItem(runicData rd)
    {
        contentPanel.getItem(rd);
    }
    public void getItem(equipmentData ed)
    {
        contentPanel.getItem(ed);
    }
    public void removeAllItems()
    {
        contentPanel.removeAllItems();
    }
}
