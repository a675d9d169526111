// The scene builder: does in code what Runic's Unity scene and prefabs held (shared/SCENE.md).
//
// SceneBuilder.Build(home) resets the engine stand-in, copies src/Assets/Datas and src/Assets/StreamingAssets
// into home when they are not there, points Application.dataPath at home, then:
//   1. BuildScene()          this file: camera, "implicitPlayer", "gameManager" (gameManager + uiManager +
//                            waveManager + coroutineHandler), "atlasManager", the canvas, the event system, the
//                            grid factory and its grid prefabs, the tech tree with every node class, the rune
//                            page and rune prefab, the knapsack, item panels and their item prefabs, card panel,
//                            workshop, menus and their buttons, narrator, chest shop, battle front, Resources
//                            "UIResources/icon" and "UIResources/displays/*"; and the wiring between them.
//   2. BuildRunicPrefabs()   host/SceneBuilder.Runic.cs     (runic helper, issue 6)
//   3. BuildEnemies()        host/SceneBuilder.Enemies.cs   (enemy helper, issue 7)
//   4. BuildAbilities()      host/SceneBuilder.Abilities.cs (abilities helper, issue 8)
//   5. BuildUi()             host/SceneBuilder.Ui.cs        (ui helper, issue 3)
//   6. Activate()            activates the scene's root objects (see there for the order).
// With `--scene NAME` (host/SceneBuilder.Scenes.cs, issue 15) BuildOtherScene() adds that scene's objects before
// Activate (the texttester builds nothing of steps 1-5), and StartOtherScene() fills the card after it.
// Who builds what: this file builds every object of shared/SCENE.md except: the runic, equipment, bullet,
// hit-box, floating-text and health-bar prefabs and "skillsPrefab/<X>" (runic part: it wires runicPrefab into
// gm.runic, player.startRunics, every itemPanels[i].placableobject/.equipment, knapsack.placableobject,
// cardPanel.runic and the shopGridPrefab's shopGrid.runic); enemy prefabs and "otherPrefabs/Puppet" (enemy
// part); the golden board (abilities part); uiManager's own panels, texts, switches, starPanelManager,
// runeDisplayManager and runicDisplayManager panels (ui part - use the handles below:
// menuPanel, battlePanel, techTreePanel, runePagePanel, shopPanel, endGamePanel, workshopObject, knapsackObject,
// narrator, nodeDisplay, callButton, playerXPBar, and ItemPanel(...) for more item panels; reparent or toggle them
// as uiManager needs). This file builds the rune prefab (itemPanel.rune) and the item prefabs of the item panels.
// The scene-only classes made for other scenes (shopManager/shopSlot, runicsInfo, the text tester runner) are
// built by host/SceneBuilder.Scenes.cs only for `--scene NAME`. Not built: the empty battleUIManager.
// Each partial part may rely on everything of step 1 existing (the public fields below are set and their
// components wired), and on the parts before it. Nothing has had Awake yet when a part runs: every scene
// object is still inactive, so the parts can add components and set fields freely; prefabs never Awake.
//
// Helpers for the parts (instance methods, use them so that objects end up inactive until Activate):
//   Obj(name, parent, types...)    a scene object (parent null: a new root, kept inactive until Activate;
//                                  else a child of parent - a child of a prefab is part of that prefab)
//   Prefab(name, types...)         a prefab (an asset: no Awake/Start/Update, not found by GameObject.Find)
//   Ui(name, parent, types...)     like Obj with a RectTransform
//   Text(name, parent)             a Ui object with a TextMeshProUGUI (text "")
//   Button(name, parent, onClick)  a Ui object with Image + Button, onClick wired; name it after the method
//   Toggle(name, parent, onChange) a Ui object with Image + Toggle, onValueChanged wired
//   Image(name, parent)            a Ui object with an Image
//   Sprite(name, parent)           a plain object with a SpriteRenderer
//   Col(obj, radius)               adds a Collider of that radius (for OnMouse* and OnTriggerEnter)
//   Resource(path, prefab)         registers a prefab for Resources.Load(path)
//   ItemPanel(name, parent)        a UI panel with an itemPanel, its contents and item prefabs wired (the
//                                  runic part fills placableobject/equipment of every panel in itemPanels)
//   Bar(name, parent)              a healthBarManager bar (healthBar, healthBarBG, powersIndicator wired)
// Add the components with the types' own names (typeof(uiManager)), then GetComponent to wire fields.
// UI buttons are named after the method they call; with an argument: "shiftDifficulty(1)", "onPurchased(0)".
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class SceneBuilder
{
    // the scene objects (all of them exist, inactive and wired, when the partial parts run)
    public GameObject gameManagerObject, atlasObject, playerObject, cameraObject;
    public GameObject canvasObject;              // the screen-space canvas: parent of every UI object
    public GameObject worldCanvasObject;         // a world-space canvas (texts on grids, hover frames in the world)
    public GameObject eventSystemObject;         // EventSystem
    public GameObject techTreeObject;            // techtreeManager; its nodes are direct children
    public GameObject gridFactoryObject;         // gridMeshCreate; created grids are parented under it
    public GameObject workshopObject;            // inGameWorkShop panel: children "Attack", "Attack Speed", "Health",
                                                 // "Armor" with upgradeItem and a button "upgrade" each
    public GameObject runePageObject;            // runePage; runeSlot children "slot1".."slot14"
    public GameObject knapsackObject;            // KnapsackPanel (GameObject/ScrollGroup/Scroll View/Viewport/Content)
    public GameObject cardPanelObject;           // cardPanelManager
    public GameObject battleFrontObject;         // battleFront (inactive until an ability recharges it)
    public GameObject inBattleMenu, popUpMenu;   // gameManager.inBattleMenu / popUpMenu
    public GameObject narratorObject;            // narratorManager
    public GameObject nodeDisplayObject;         // nodeDisplayManager (techtreeManager.techTreeDisplay)
    public GameObject menuPanel;                 // the main menu's buttons (onGameStart, enableTechTree, ...)
    public GameObject battlePanel;               // the battle's buttons (pause, shiftGameSpeedMult, reactCall)
    public GameObject techTreePanel;             // node display + disableTechTree (uiManager.techTreeUI fits)
    public GameObject runePagePanel;             // disableRunePage (uiManager.runeUI fits)
    public GameObject shopPanel;                 // the chest shop + disableShopPanel
    public GameObject endGamePanel;              // endGameSpoilsIndicator + backToMenu
    public GameObject playerXPBar;               // playerManager.playerXPBar
    public Button callButton;                    // "reactCall" (uiManager.activateCall shows/hides it)
    public Toggle tutorialToggle;                // "toggleTutorialActivation"
    public narratorManager narrator;             // the tutorial narrator panel (narrativeText, continueImage)
    public nodeDisplayManager nodeDisplay;
    public itemPanel endGameSpoilsPanel;         // gameManager.endGameSpoilsIndicator
    public abstractShopGood chest;               // the chest of the chest shop
    public GameObject runePrefab;                // itemPanel.rune

    // the main components
    public gameManager gm;
    public uiManager ui;
    public waveManager waves;
    public runicsAtlas atlas;
    public playerManager player;
    public cameraManager cameraManager;
    public Camera camera;
    public techtreeManager techTree;
    public gridMeshCreate gridFactory;
    public inGameWorkShop workshop;
    public runePage runePage;
    public KnapsackPanel knapsack;
    public cardPanelManager cardPanel;
    public battleFront battleFront;
    public List<itemPanel> itemPanels = new List<itemPanel>();   // every itemPanel built (runic prefab etc. go into each)
    public Dictionary<string, abstractNode> nodes = new Dictionary<string, abstractNode>(); // tech-tree nodes by object name

    // prefabs
    public GameObject gridPrefab, shopGridPrefab, minePrefab;
    public GameObject[] specialGridPrefabs = new GameObject[6];
    public GameObject iconPrefab;                // Resources "UIResources/icon"
    public GameObject textDisplayPrefab;         // Resources "UIResources/displays/TextDisplay"
    public GameObject runicsDisplayPrefab;       // Resources "UIResources/displays/RunicsDisplay"
    public GameObject spoilsItemPrefab, runesItemPrefab, runicItemPrefab, equipmentItemPrefab, cardPrefab;
    public GameObject runicPrefab;               // set by BuildRunicPrefabs (runic helper); wired into every user there
    public List<GameObject> roots = new List<GameObject>();   // scene roots, activated in this order by Activate

    public const float gridSize = 3.5f;          // the grid pitch of gridMeshCreate (start positions 3.5 apart)

    // where the repository is (for the data files): walk up from the current directory to Runic.sln
    public static string RepoRoot()
    {
        foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
        {
            string d = start;
            while (d != null && !File.Exists(Path.Combine(d, "Runic.sln"))) d = Path.GetDirectoryName(d);
            if (d != null) return d;
        }
        throw new Exception("Runic.sln not found above " + Directory.GetCurrentDirectory());
    }

    public static SceneBuilder Build(string home)
    {
        return Build(home, Environment.TickCount);
    }

    // seed: Random's state from the start (the atlas and the grids draw from it);
    // sceneName: one of the other scenes (host/SceneBuilder.Scenes.cs), null for the battle scene
    public static SceneBuilder Build(string home, int seed, string sceneName = null)
    {
        Engine.Reset();
        ResetGameStatics();
        UnityEngine.Random.InitState(seed);
        CopyData(home);
        Application.dataPath = Path.GetFullPath(home);
        SceneBuilder b = new SceneBuilder();
        b.sceneName = sceneName;
        if (sceneName != "texttester")
        {
            b.BuildScene();
            b.BuildRunicPrefabs();
            b.BuildEnemies();
            b.BuildAbilities();
            b.BuildUi();
        }
        b.BuildOtherScene();
        b.Activate();
        b.StartOtherScene();
        return b;
    }

    // Unity reloads the scripts' domain when play starts, so every play begins with the static fields of the
    // game's classes at their initial values; a second Build in one process (the tests) does the same here:
    // the first call notes the values (the classes are fresh then), later calls put copies of them back.
    static Dictionary<FieldInfo, object> initialStatics;

    public static void ResetGameStatics()
    {
        bool first = initialStatics == null;
        if (first) initialStatics = new Dictionary<FieldInfo, object>();
        foreach (Type t in typeof(gameManager).Assembly.GetTypes())
        {
            if (t.ContainsGenericParameters) continue;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsLiteral || f.IsInitOnly) continue;
                if (first) initialStatics[f] = Copy(f.GetValue(null));
                else f.SetValue(null, Copy(initialStatics[f]));
            }
        }
    }

    static object Copy(object v)
    {
        if (v is Array) return ((Array)v).Clone();
        if (v is Hashtable) return new Hashtable((Hashtable)v);
        if (v is IList && v.GetType().IsGenericType) return Activator.CreateInstance(v.GetType(), v);
        return v;
    }

    // copies src/Assets/Datas and src/Assets/StreamingAssets into home when they are not there yet
    public static void CopyData(string home)
    {
        string assets = Path.Combine(RepoRoot(), "src", "Assets");
        foreach (string dir in new[] { "Datas", "StreamingAssets" })
        {
            string to = Path.Combine(home, dir);
            if (Directory.Exists(to)) continue;
            Directory.CreateDirectory(to);
            string from = Path.Combine(assets, dir);
            if (!Directory.Exists(from)) continue;
            foreach (string f in Directory.GetFiles(from))
                if (!f.EndsWith(".meta")) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
        }
    }

    partial void BuildUi();
    partial void BuildRunicPrefabs();
    partial void BuildEnemies();
    partial void BuildAbilities();

    // ---- helpers ----

    public GameObject Obj(string name, Transform parent, params Type[] components)
    {
        GameObject g = new GameObject(name);
        Place(g, parent);
        foreach (Type t in components) g.AddComponent(t);
        return g;
    }

    public GameObject Ui(string name, Transform parent, params Type[] components)
    {
        GameObject g = new GameObject(name, typeof(RectTransform));
        Place(g, parent);
        foreach (Type t in components) g.AddComponent(t);
        return g;
    }

    // a root is made inactive before it gets components, so that nothing Awakes before Activate
    void Place(GameObject g, Transform parent)
    {
        if (parent == null) { g.SetActive(false); roots.Add(g); }
        else g.transform.SetParent(parent, false);
    }

    public GameObject Prefab(string name, params Type[] components)
    {
        GameObject g = Engine.CreatePrefab(name);
        foreach (Type t in components) g.AddComponent(t);
        return g;
    }

    public TextMeshProUGUI Text(string name, Transform parent)
    {
        TextMeshProUGUI t = Ui(name, parent, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        t.text = "";
        return t;
    }

    public Button Button(string name, Transform parent, UnityAction onClick)
    {
        Button b = Ui(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }

    public Toggle Toggle(string name, Transform parent, UnityAction<bool> onChange)
    {
        Toggle t = Ui(name, parent, typeof(Image), typeof(Toggle)).GetComponent<Toggle>();
        if (onChange != null) t.onValueChanged.AddListener(onChange);
        return t;
    }

    public Image Image(string name, Transform parent)
    {
        return Ui(name, parent, typeof(Image)).GetComponent<Image>();
    }

    public SpriteRenderer Sprite(string name, Transform parent)
    {
        return Obj(name, parent, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
    }

    public Collider Col(GameObject g, float radius)
    {
        Collider c = g.GetComponent<Collider>();
        if (c == null) c = g.AddComponent<Collider>();
        c.radius = radius;
        return c;
    }

    public void Resource(string path, GameObject prefab)
    {
        Resources.Register(path, prefab);
    }

    // panel (itemPanel) / Scroll View (ScrollRect) / Viewport / Content: an item sits in Content, so its third
    // ancestor is the scroll view, under the itemPanel (DragGameCommand's scrollView and GetComponentInParent)
    public itemPanel ItemPanel(string name, Transform parent)
    {
        itemPanel p = Ui(name, parent, typeof(itemPanel)).GetComponent<itemPanel>();
        GameObject view = Ui("Scroll View", p.transform, typeof(ScrollRect));
        p.contents = Ui("Content", Ui("Viewport", view.transform).transform);
        WireItemPanel(p);
        return p;
    }

    void WireItemPanel(itemPanel p)
    {
        p.spoilsItem = spoilsItemPrefab;
        p.runesItem = runesItemPrefab;
        p.runicitem = runicItemPrefab;
        p.equipmentItem = equipmentItemPrefab;
        p.rune = runePrefab;
        p.placableobject = runicPrefab;
        itemPanels.Add(p);
    }

    public healthBarManager Bar(string name, Transform parent)
    {
        healthBarManager h = Ui(name, parent, typeof(healthBarManager)).GetComponent<healthBarManager>();
        h.healthBarBG = Image("BG", h.transform);
        h.healthBar = Image("Fill", h.transform);
        h.healthBar.color = Color.green;
        h.healthBarBG.color = Color.grey;
        h.powersIndicator = Ui("Powers", h.transform);
        h.powersIndicateImage = Prefab("PowerIndicator", typeof(RectTransform), typeof(Image));
        Text("stacks", h.powersIndicateImage.transform);
        return h;
    }

    iconHolder Holder(string name, Transform parent)
    {
        return Ui(name, parent, typeof(iconHolder)).GetComponent<iconHolder>();
    }

    // ---- the scene (step 1) ----

    void BuildScene()
    {
        BuildCore();
        BuildResources();
        BuildItemPrefabs();
        BuildGrids();
        BuildTechTree();
        BuildRunePage();
        BuildPanels();
        BuildMenus();
        Wire();
    }

    // the objects found by name, the canvas and the event system
    void BuildCore()
    {
        cameraObject = Obj("Main Camera", null, typeof(Camera), typeof(cameraManager));
        cameraObject.tag = "MainCamera";
        cameraObject.transform.position = new Vector3(0, 0, -22);   // cameraManager.resetPosition's place
        camera = cameraObject.GetComponent<Camera>();
        camera.fieldOfView = 80;   // with z -22: the whole board (x -28..16, y -16..13) on the 1920x1080 screen
        cameraManager = cameraObject.GetComponent<cameraManager>();

        eventSystemObject = Obj("EventSystem", null, typeof(EventSystem));
        Obj("IEnumeratorManager", null, typeof(IEnumeratorManager));

        playerObject = Obj("implicitPlayer", null, typeof(playerManager));
        player = playerObject.GetComponent<playerManager>();

        gameManagerObject = Obj("gameManager", null, typeof(gameManager), typeof(uiManager), typeof(waveManager), typeof(coroutineHandler));
        gm = gameManagerObject.GetComponent<gameManager>();
        ui = gameManagerObject.GetComponent<uiManager>();
        waves = gameManagerObject.GetComponent<waveManager>();

        atlasObject = Obj("atlasManager", null, typeof(runicsAtlas));
        atlas = atlasObject.GetComponent<runicsAtlas>();

        canvasObject = Ui("Canvas", null, typeof(Canvas));
        canvasObject.GetComponent<Canvas>().sortingLayerName = "UI";
        worldCanvasObject = Ui("WorldCanvas", null, typeof(Canvas));
    }

    // Resources: the icon and the two hover displays
    void BuildResources()
    {
        iconPrefab = Prefab("icon", typeof(RectTransform), typeof(iconManager));
        iconPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(60, 60);
        iconManager im = iconPrefab.GetComponent<iconManager>();
        im.icon = Image("icon", iconPrefab.transform);
        im.title = Text("title", iconPrefab.transform);
        im.description = Text("description", iconPrefab.transform);
        im.subtext = Text("subtext", iconPrefab.transform);
        Resource("UIResources/icon", iconPrefab);

        textDisplayPrefab = Prefab("TextDisplay", typeof(RectTransform), typeof(textDisplay));
        textDisplayPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 200);
        textDisplay td = textDisplayPrefab.GetComponent<textDisplay>();
        td.title = Text("title", textDisplayPrefab.transform);
        td.description = Text("description", textDisplayPrefab.transform);
        Ui("Holder", textDisplayPrefab.transform);
        Resource("UIResources/displays/TextDisplay", textDisplayPrefab);

        runicsDisplayPrefab = Prefab("RunicsDisplay", typeof(RectTransform), typeof(runicDisplayManager));
        runicsDisplayPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 400);
        Transform rd = runicsDisplayPrefab.transform;
        runicDisplayManager r = runicsDisplayPrefab.GetComponent<runicDisplayManager>();
        r.frame = Image("frame", rd);
        r.icon = Image("icon", rd);
        r.runicName = Text("runicName", rd);
        r.attack = Text("attack", rd);
        r.health = Text("health", rd);
        r.armor = Text("armor", rd);
        r.attackSpeed = Text("attackSpeed", rd);
        r.range = Text("range", rd);
        r.mana = Text("mana", rd);
        r.level = Text("level", rd);
        r.xp = Text("xp", rd);
        r.speed = Text("speed", rd);
        r.criticalChance = Text("criticalChance", rd);
        r.healthBar = Bar("healthBar", rd);
        r.Manabar = Bar("manaBar", rd);
        r.xpBar = Bar("xpBar", rd);
        r.skillIconHolder = Holder("skill", rd);
        r.equipmentIconHolder = Holder("equipment", rd);
        r.kindsIconHolder = new[] { Holder("kind1", rd), Holder("kind2", rd), Holder("kind3", rd), Holder("kind4", rd) };
        Resource("UIResources/displays/RunicsDisplay", runicsDisplayPrefab);
    }

    // the item prefabs of the item panels, the card and the rune
    void BuildItemPrefabs()
    {
        spoilsItemPrefab = ItemPrefab("spoilsItem", typeof(spoilItem));
        runesItemPrefab = ItemPrefab("runesItem", typeof(runeItem));
        runicItemPrefab = ItemPrefab("runicItem", typeof(runicItem));
        equipmentItemPrefab = ItemPrefab("equipmentItem", typeof(equipmentItem));
        cardPrefab = ItemPrefab("card", typeof(cardManager));
        cardPrefab.GetComponent<cardManager>().cardName = Text("cardName", cardPrefab.transform);
        cardPrefab.transform.localScale = new Vector3(0.18f, 0.18f, 1);

        runePrefab = Prefab("rune", typeof(rune));
        rune r = runePrefab.GetComponent<rune>();
        r.iconImage = Sprite("image", runePrefab.transform).gameObject;
        r.objectImage = r.iconImage;
        r.runeHalo = Sprite("halo", runePrefab.transform).gameObject;
        r.runeHalo.SetActive(false);
        Col(runePrefab, 0.8f);
    }

    GameObject ItemPrefab(string name, Type item)
    {
        GameObject g = Prefab(name, typeof(RectTransform), typeof(Image), item);
        g.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 80);
        ((backpackItem)g.GetComponent(item)).holder = Holder("holder", g.transform);
        return g;
    }

    // the grid factory and its prefabs: cells 3.5 apart, colliders that fill them
    void BuildGrids()
    {
        gridFactoryObject = Obj("gridMeshCreate", null, typeof(gridMeshCreate));
        gridFactory = gridFactoryObject.GetComponent<gridMeshCreate>();
        gridFactory.meshRange = new gridMeshCreate.MeshRange();
        gridFactory.meshRange.widght = 5;
        gridFactory.meshRange.height = 5;
        gridFactory.parentTran = gridFactoryObject.transform;

        minePrefab = Prefab("mine");
        Sprite("mineImage", minePrefab.transform);

        gridPrefab = GridPrefab("grid", typeof(baseGrid));
        shopGridPrefab = GridPrefab("shopGrid", typeof(shopGrid));
        shopGrid sg = shopGridPrefab.GetComponent<shopGrid>();
        sg.priceText = Text("price", Ui("canvas", shopGridPrefab.transform, typeof(Canvas)).transform);
        Type[] special = { typeof(sellGrid), typeof(baseGrid), typeof(baseGrid), typeof(craftingGrid), typeof(resultingGrid), typeof(baseGrid) };
        string[] names = { "sellGrid", "specialGrid1", "specialGrid2", "craftingGrid", "resultingGrid", "specialGrid5" };
        for (int i = 0; i < 6; i++)
        {
            specialGridPrefabs[i] = GridPrefab(names[i], special[i]);
            specialGridPrefabs[i].GetComponent<baseGrid>().isValidGrid = false;   // not a place on the board
        }
        gridFactory.gridPre = gridPrefab;
        gridFactory.shopGrid = shopGridPrefab;
        gridFactory.specialGrids = specialGridPrefabs;
    }

    GameObject GridPrefab(string name, Type grid)
    {
        GameObject g = Prefab(name, typeof(MeshRenderer), grid);
        Material m = new Material();
        m.name = "grid";
        m.SetColor("_Color", new Color(0f, 0.2549019607843137f, 0f));
        g.GetComponent<MeshRenderer>().sharedMaterial = m;
        baseGrid b = g.GetComponent<baseGrid>();
        b.gridWidght = gridSize;
        b.girdHeight = gridSize;
        b.mineOnGrid = minePrefab;
        Col(g, gridSize / 2 - 0.05f);
        return g;
    }

    // ---- the tech tree ----
    // Every node class of src is a direct child of the techtreeManager object, named after its node id (the kinds'
    // sub-roots after the kind id, which abstractKind.Awake looks up). The root is a bare abstractNode (lit at once);
    // unlocked() needs a level in each prevNode, so a node is reachable once the nodes before it are bought.
    // The kinds without their own node classes use the neutral ones: sub-root id "<Kind>0", the neutral
    // descendants keep their class name as id (textCNS.json's node_descriptions has those keys).
    // allNodes keeps this order (the save's order).
    static readonly string[][] mainNodes =
    {
        // name, class, previous node
        new[] { "origin", "origin", "root" },
        new[] { "WSattack", "WSattack", "origin" },
        new[] { "WSattackspeed", "WSattackspeed", "origin" },
        new[] { "WShealth", "WShealth", "origin" },
        new[] { "WSarmor", "WSarmor", "origin" },
        new[] { "robust", "robust", "origin" },
        new[] { "growth", "growth", "robust" },
        new[] { "force", "force", "growth" },
        new[] { "refine", "refine", "origin" },
        new[] { "gigantic", "gigantic", "refine" },
        new[] { "climb", "climb", "origin" },
        new[] { "order", "preparation", "climb" },
        new[] { "explore", "explore", "origin" },
        new[] { "ghost", "ghost", "explore" },
        new[] { "light", "light", "origin" },
        new[] { "astral", "astral", "light" },
        new[] { "bright", "bright", "astral" },
        new[] { "arise", "arise", "bright" },
        new[] { "infrastructure", "infrastructure", "origin" },
        new[] { "infrastructureII", "infrastructureII", "infrastructure" },
        new[] { "infrastructureIII", "infrastructureIII", "infrastructureII" },
        new[] { "knowledge", "knowledge", "origin" },
        new[] { "delve", "runeUnlock", "knowledge" },
        new[] { "relax", "relax", "delve" },
        new[] { "world", "world", "delve" },
        new[] { "recycle", "recycle", "origin" },
        new[] { "greed", "greed", "recycle" },
        new[] { "destruction", "destruction", "recycle" },
        new[] { "flow", "flow", "origin" },
        new[] { "flight", "flight", "flow" },
        new[] { "responsibility", "responsibility", "origin" },
        new[] { "hidden", "hidden", "responsibility" },
    };

    // kind id, sub-root class, descendant classes (null id: the class sets its own)
    static readonly string[][] kindNodes =
    {
        new[] { "Assassin", "AssassinSubNode", "AssassinDec1", "AssassinDec2", "AssassinDec3" },
        new[] { "Craftman", "CraftmanSubNode", "CraftmanDec1", "CraftmanDec2", "CraftmanDec3" },
        new[] { "Judger", "JudgerSubNode", "JudgerDec1", "JudgerDec2" },
        new[] { "Knight", "knightSubNode", "KnightDec1", "KnightDec2" },
        new[] { "Mage", "MageSubNode", "MageDec1", "MageDec2" },
        new[] { "Marksman", "HunterSubNode", "HunterDec1", "HunterDec2", "HunterDec3" },
        new[] { "Priest", "PriestSubNode", "PriestDec1", "PriestDec2" },
        new[] { "Warlock", "WarlockSubNode", "WarlockDec1", "WarlockDec2" },
        new[] { "Warrior", "WarriorSubNode", "WarriorDec1", "WarriorDec2", "WarriorDec3" },
        new[] { "Ocean", "OceanSubNode", "OceanDec1", "OceanDec2", "OceanDec3" },
        new[] { "Beast", "neutralSubNode", "neutralDec1", "neutralDec2", "BeastDec3" },
        new[] { "Transcendence", "neutralSubNode", "neutralDec1", "neutralDec2", "TranscendenceDec3" },
        new[] { "Dragon", "neutralSubNode", "neutralDec1", "neutralDec2", "neutralCoolDown" },
        new[] { "Human", "neutralSubNode", "neutralDec1", "neutralDec2", "neutralCoolDown" },
        new[] { "Mech", "neutralSubNode", "neutralDec1", "neutralDec2", "neutralCoolDown" },
        new[] { "Dark", "neutralSubNode", "neutralDec1", "neutralDec2", "neutralCoolDown" },
        new[] { "Elemental", "subRootNode", "neutralDec1", "neutralDec2" },
        new[] { "Undead", "subRootNode", "neutralDec1", "neutralDec2" },
    };

    // classes whose own Start sets no nodeID: the scene gives it
    static readonly HashSet<string> sceneIdClasses = new HashSet<string> { "abstractNode", "subRootNode", "neutralSubNode", "neutralDec1", "neutralDec2", "neutralCoolDown" };

    void BuildTechTree()
    {
        techTreeObject = Obj("techTree", null, typeof(techtreeManager));
        techTree = techTreeObject.GetComponent<techtreeManager>();
        Dictionary<abstractNode, List<abstractNode>> prev = new Dictionary<abstractNode, List<abstractNode>>();

        abstractNode root = Node("root", "abstractNode", "abstractNode");
        root.isrootNode = true;
        root.maxLevel = 0;
        prev[root] = new List<abstractNode>();
        foreach (string[] n in mainNodes)
        {
            abstractNode node = Node(n[0], n[1], n[0]);
            prev[node] = new List<abstractNode> { nodes[n[2]] };
        }
        foreach (string[] k in kindNodes)
        {
            subRootNode sub = (subRootNode)Node(k[0], k[1], k[0] + "0");
            sub.isSubRootNode = true;
            sub.isBoolean = true;
            prev[sub] = new List<abstractNode> { nodes["origin"] };
            List<abstractNode> dec = new List<abstractNode>();
            for (int i = 2; i < k.Length; i++)
            {
                abstractNode d = Node(k[0] + (i - 1), k[i], k[i]);
                prev[d] = new List<abstractNode> { sub };
                dec.Add(d);
            }
            sub.descendantNodes = dec.ToArray();
        }

        // Nexts, prevNodes and one connector per edge (the node's incoming line, lit with it)
        Dictionary<abstractNode, List<abstractNode>> next = new Dictionary<abstractNode, List<abstractNode>>();
        Dictionary<abstractNode, List<GameObject>> conns = new Dictionary<abstractNode, List<GameObject>>();
        foreach (abstractNode n in techTree.allNodes) { next[n] = new List<abstractNode>(); conns[n] = new List<GameObject>(); }
        foreach (abstractNode n in techTree.allNodes)
            foreach (abstractNode p in prev[n])
            {
                next[p].Add(n);
                GameObject line = Obj("line " + p.name + "-" + n.name, techTreeObject.transform);
                line.transform.position = (p.transform.position + n.transform.position) / 2;
                Sprite("image", line.transform);
                conns[n].Add(line);
            }
        foreach (abstractNode n in techTree.allNodes)
        {
            n.prevNodes = prev[n].ToArray();
            n.Nexts = next[n].ToArray();
            n.connects = conns[n].ToArray();
        }
        techTree.runeUnlockedNode = nodes["delve"];
        techTree.timeFlaskUnlockedNode = nodes["flow"];
        techTree.shardsUnlockedNode = nodes["destruction"];
    }

    // a node: collider, "visible" (frame) and "visible/image" sprites; laid out 12 a row, 1.5 x 1.2 units apart
    abstractNode Node(string name, string cls, string id)
    {
        Type t = typeof(abstractNode).Assembly.GetType(cls);
        int i = techTree.allNodes.Count;
        GameObject g = Obj(name, techTreeObject.transform, t);
        g.transform.localPosition = new Vector3(-8.25f + 1.5f * (i % 12), 4.8f - 1.2f * (i / 12), 0);
        Col(g, 0.5f);
        SpriteRenderer frame = Sprite("visible", g.transform);
        Sprite("image", frame.transform);
        abstractNode node = (abstractNode)g.GetComponent(t);
        node.isrootNode = false;
        if (sceneIdClasses.Contains(cls)) node.nodeID = id;
        techTree.allNodes.Add(node);
        nodes[name] = node;
        return node;
    }

    // ---- the rune page: 14 slots (3 + the 11 levels of "world"), slotNumber = index + 1 ----
    void BuildRunePage()
    {
        runePageObject = Obj("runePage", null, typeof(runePage));
        runePage = runePageObject.GetComponent<runePage>();
        for (int i = 0; i < 14; i++)
        {
            GameObject s = Obj("slot" + (i + 1), runePageObject.transform, typeof(runeSlot));
            s.transform.localPosition = new Vector3(-6.6f + 2.2f * (i % 7), i < 7 ? 2f : -2f, -0.1f);
            Sprite("image", s.transform);
            runeSlot slot = s.GetComponent<runeSlot>();
            slot.slotNumber = i + 1;
            runePage.allRuneSlots.Add(slot);
        }
    }

    // ---- panels: knapsack, card panel, workshop, narrator, node display, chest shop, end game, battle front ----
    void BuildPanels()
    {
        Transform c = canvasObject.transform;

        knapsackObject = Ui("Knapsack", c, typeof(KnapsackPanel));
        knapsack = knapsackObject.GetComponent<KnapsackPanel>();
        GameObject inner = Ui("GameObject", knapsackObject.transform);
        itemPanel kp = Ui("ScrollGroup", inner.transform, typeof(itemPanel)).GetComponent<itemPanel>();
        GameObject view = Ui("Scroll View", kp.transform, typeof(ScrollRect));
        kp.contents = Ui("Content", Ui("Viewport", view.transform).transform);
        WireItemPanel(kp);
        knapsack.contentPanel = kp;
        knapsack.runicitem = runicItemPrefab;
        knapsack.equipmentItem = equipmentItemPrefab;
        GameObject sw = Toggle("Switch", Ui("BG", inner.transform).transform, null).gameObject;
        Image("Arrow", Ui("Background", sw.transform).transform);

        cardPanelObject = Ui("CardPanel", c, typeof(cardPanelManager));
        cardPanel = cardPanelObject.GetComponent<cardPanelManager>();
        cardPanel.cardHolder = Ui("CardHolder", cardPanelObject.transform);
        cardPanel.card = cardPrefab;

        workshopObject = Ui("Workshop", c, typeof(inGameWorkShop));
        workshop = workshopObject.GetComponent<inGameWorkShop>();
        List<upgradeItem> items = new List<upgradeItem>();
        foreach (string stat in new[] { "Attack", "Attack Speed", "Health", "Armor" })
        {
            upgradeItem u = Ui(stat, workshopObject.transform, typeof(upgradeItem)).GetComponent<upgradeItem>();
            u.info = Text("info", u.transform);
            Button("upgrade", u.transform, u.upgrade);
            items.Add(u);
        }
        workshop.upgradeItems = items.ToArray();

        narratorObject = Ui("Narrator", c, typeof(narratorManager));
        narrator = narratorObject.GetComponent<narratorManager>();
        narrator.narrativeText = Text("NarrativeText", narratorObject.transform);
        narrator.continueImage = Image("ContinueImage", narratorObject.transform);
        narrator.mouse = new Sprite();
        narrator.mouse.name = "mouse";
        narrator.wait = new Sprite();
        narrator.wait.name = "wait";

        techTreePanel = Ui("TechTreePanel", c);
        nodeDisplayObject = Ui("NodeDisplay", techTreePanel.transform, typeof(nodeDisplayManager));
        nodeDisplay = nodeDisplayObject.GetComponent<nodeDisplayManager>();
        Transform nd = nodeDisplayObject.transform;
        nodeDisplay.nodeImage = Image("nodeImage", nd);
        nodeDisplay.nodeName = Text("nodeName", nd);
        nodeDisplay.nodeLevel = Text("nodeLevel", nd);
        nodeDisplay.nodeBuff = Text("nodeBuff", nd);
        nodeDisplay.nodeSimpleDes = Text("nodeSimpleDes", nd);
        nodeDisplay.nodeFullDes = Text("nodeFullDes", nd);
        nodeDisplay.priceIndicator = Ui("Price", nd);
        Text("PriceIcon", nodeDisplay.priceIndicator.transform);
        Text("Price", nodeDisplay.priceIndicator.transform);
        nodeDisplay.extraPriceIndicatorHolder = Ui("ExtraPrices", nd);
        nodeDisplay.UpgradeButton = Button("upgradeSelectedNode", nd, nodeDisplay.upgradeSelectedNode);
        Text("UpgradeText", nodeDisplay.UpgradeButton.transform);
        Button("disableTechTree", techTreePanel.transform, gm.disableTechTree);

        runePagePanel = Ui("RunePagePanel", c);
        Button("disableRunePage", runePagePanel.transform, gm.disableRunePage);

        shopPanel = Ui("ShopPanel", c);
        chest = Ui("Chest", shopPanel.transform, typeof(abstractShopGood)).GetComponent<abstractShopGood>();
        chest.purchaseButton1 = Button("onPurchased(0)", chest.transform, () => chest.onPurchased(0));
        chest.purchaseButtonText1 = Text("soulPrice", chest.purchaseButton1.transform);
        chest.purchaseButton2 = Button("onPurchased(1)", chest.transform, () => chest.onPurchased(1));
        chest.purchaseButtonText2 = Text("crystalPrice", chest.purchaseButton2.transform);
        chest.shopItemPanel = Ui("ChestItems", shopPanel.transform);
        ItemPanel("ChestItemPanel", chest.shopItemPanel.transform);
        Button("closeShopItemPanel", chest.shopItemPanel.transform, chest.closeShopItemPanel);
        chest.shopItemPanel.SetActive(false);
        Button("disableShopPanel", shopPanel.transform, gm.disableShopPanel);

        endGamePanel = Ui("EndGamePanel", c);
        endGameSpoilsPanel = ItemPanel("EndGameSpoils", endGamePanel.transform);
        Button("backToMenu", endGamePanel.transform, gm.backToMenu);

        battleFrontObject = Obj("battleFront", Obj("World", null).transform, typeof(battleFront));
        battleFrontObject.transform.position = new Vector3(0, 0, -0.1f);
        battleFront = battleFrontObject.GetComponent<battleFront>();
        battleFront.defenceText = Text("DefenceText", Ui("canvas", battleFrontObject.transform, typeof(Canvas)).transform);
        battleFrontObject.SetActive(false);
    }

    // ---- the buttons of the menu, the battle and the two pop-up menus ----
    void BuildMenus()
    {
        Transform c = canvasObject.transform;
        menuPanel = Ui("MenuPanel", c);
        Transform m = menuPanel.transform;
        Button("onGameStart", m, gm.onGameStart);
        Button("shiftDifficulty(-1)", m, () => gm.shiftDifficulty(-1));
        Button("shiftDifficulty(1)", m, () => gm.shiftDifficulty(1));
        Button("enableTechTree", m, gm.enableTechTree);
        Button("enableRunePage", m, gm.enableRunePage);
        Button("enableShopPanel", m, gm.enableShopPanel);
        Button("quitGame", m, gm.quitGame);
        tutorialToggle = Toggle("toggleTutorialActivation", m, null);
        tutorialToggle.isOn = true;   // a new player gets the tutorial; setTutorialState turns it off when done
        tutorialToggle.onValueChanged.AddListener(on => player.toggleTutorialActivation(tutorialToggle));

        battlePanel = Ui("BattlePanel", c);
        Transform b = battlePanel.transform;
        Button("pause", b, gm.pause);
        Button("shiftGameSpeedMult", b, gm.shiftGameSpeedMult);
        callButton = Button("reactCall", b, gm.reactCall);
        playerXPBar = Bar("PlayerXPBar", b).gameObject;

        inBattleMenu = Ui("InBattleMenu", c);
        Button("battleMenuToggle", inBattleMenu.transform, gm.battleMenuToggle);
        Button("quitGame", inBattleMenu.transform, gm.quitGame);

        popUpMenu = Ui("PopUpMenu", c);
        Button("popupMenuToggle", popUpMenu.transform, gm.popupMenuToggle);
        Button("quitGame", popUpMenu.transform, gm.quitGame);
        popUpMenu.SetActive(false);
    }

    // ---- the Inspector's references between the objects ----
    void Wire()
    {
        gm.gridmeshcreate = gridFactory;
        gm.implicitPlayer = playerObject;
        gm.playermanager = player;
        gm.ingameworkshop = workshop;
        gm.theRedLine = battleFront;
        gm.inBattleMenu = inBattleMenu;
        gm.popUpMenu = popUpMenu;
        gm.endGameSpoilsIndicator = endGameSpoilsPanel;
        battleFront.gm = gm;
        string[] wsNodes = { "WSattack", "WSattackspeed", "WShealth", "WSarmor" };   // the workshop lines' nodes
        for (int i = 0; i < wsNodes.Length; i++) workshop.upgradeItems[i].bonusNode = nodes[wsNodes[i]];

        player.gamemanager = gameManagerObject;
        player.gm = gm;
        player.ingameworkshop = workshop;
        player.theAtlas = atlas;
        player.atlas = atlas;
        player.knapsackpanel = knapsack;
        player.ownedTechTree = techTree;
        player.ownedRunePage = runePage;
        player.playerXPBar = playerXPBar;
        player.cardPanel = cardPanel;
        player.tutorialToggle = tutorialToggle;

        techTree.player = player;
        techTree.techTreeDisplay = nodeDisplayObject;
        runePage.ui = ui;
        cardPanel.theAtlas = atlas;
        cardPanel.player = player;
        narrator.player = player;
        chest.player = player;
        chest.gamemanager = gm;
    }

    // Activation order. Unity does not say in which order objects Awake; this one works:
    // everything else first, in creation order, "atlasManager" last, because runicsAtlas.Awake creates
    // the kinds and powers whose Awakes find "implicitPlayer", "atlasManager" and "gameManager" and walk
    // playerManager.ownedTechTree's children, all of which must be active by then (the tech tree too: the
    // nodes' Awakes find their "visible" children and their techtreeManager).
    void Activate()
    {
        foreach (GameObject g in roots) if (g != atlasObject) g.SetActive(true);
        if (atlasObject != null) atlasObject.SetActive(true);
    }
}
