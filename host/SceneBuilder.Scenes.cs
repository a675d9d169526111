// The scenes of `--scene NAME` (issue 15), made for the classes that stand outside the battle scene:
//   shop        the battle scene plus the older shop panel: "shopManager" in the battle screen beside the grid
//               shop (key d refreshes both), its slot prefab "slot" (texts itemName and itemPrice, icon holder
//               "iconholder", button "purchase"); shopManager.Start makes its five copies when the battle starts
//   card:ID     a runicsInfo card ("runicsInfo": runicImage, bgImage, runicName, simpleDescription, icon holders
//               "kind1".."kind3" and "skill") on a canvas of its own, which `show` prints; the battle scene's
//               objects, which the atlas needs, run unseen; the host fills the card for runic ID once all woke
//   texttester  only a canvas with a runner and its buttons WriteData and ReadData (home's StreamingAssets)
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class SceneBuilder
{
    public string sceneName;   // null: the battle scene
    public shopManager shop;
    public runicsInfo card;

    // after the battle scene's parts (the texttester builds nothing else)
    void BuildOtherScene()
    {
        if (sceneName == null) return;
        if (sceneName == "shop") BuildShop();
        else if (sceneName.StartsWith("card:")) BuildCard();
        else if (sceneName == "texttester") BuildTextTester();
        else throw new ArgumentException("no scene " + sceneName + " (shop, card:RUNICID, texttester)");
    }

    // after Activate: every Awake has run (the atlas is loaded)
    void StartOtherScene()
    {
        if (card == null) return;
        runicData r = (runicData)atlas.atlas[sceneName.Substring(5)];
        if (r == null) throw new ArgumentException("no runic " + sceneName.Substring(5));
        card.initializeByRunicData(r);
    }

    void BuildShop()
    {
        GameObject slotPrefab = Prefab("slot", typeof(RectTransform), typeof(shopSlot));
        shopSlot s = slotPrefab.GetComponent<shopSlot>();
        s.itemName = Text("itemName", slotPrefab.transform);
        s.itemPrice = Text("itemPrice", slotPrefab.transform);
        s.iconholder = Holder("iconholder", slotPrefab.transform);
        Button("purchase", slotPrefab.transform, null).gameObject.AddComponent<PurchaseCall>();
        shop = Ui("shopManager", battlePanel.transform, typeof(shopManager)).GetComponent<shopManager>();
        shop.slot = s;
        shop.theAtlas = atlas;
    }

    void BuildCard()
    {
        canvasObject = Ui("CardCanvas", null, typeof(Canvas));
        card = Ui("runicsInfo", canvasObject.transform, typeof(runicsInfo)).GetComponent<runicsInfo>();
        Transform c = card.transform;
        card.bgImage = Image("bgImage", c);
        card.runicImage = Image("runicImage", c);
        card.runicName = Text("runicName", c);
        card.simpleDescription = Text("simpleDescription", c);
        card.kindsIconHolder = new[] { Holder("kind1", c), Holder("kind2", c), Holder("kind3", c) };
        card.skillIconHolder = Holder("skill", c);
    }

    void BuildTextTester()
    {
        canvasObject = Ui("Canvas", null, typeof(Canvas));
        runner r = Ui("runner", canvasObject.transform, typeof(runner)).GetComponent<runner>();
        Button("WriteData", r.transform, r.WriteData);
        Button("ReadData", r.transform, () => r.ReadData());
    }
}

// Unity keeps the slot prefab's button call (purchase) and points it at each copy's shopSlot; the stand-in's
// Button keeps no call across Instantiate, so the copy's button gets it when it wakes.
public class PurchaseCall : MonoBehaviour
{
    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(GetComponentInParent<shopSlot>().purchase);
    }
}
