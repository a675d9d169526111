// The ui part of the scene (issue 3): uiManager's texts, switches, panels and displays, wired into uiManager.
// The screens are the host's panels: menuPanel (menuUI), battlePanel (battleUI), endGamePanel (endGameUI),
// techTreePanel (techTreeUI), runePagePanel (runeUI) and shopPanel (shopUI); only the menu is shown at first.
// The resources counters sit in "ResourcesPanel", shown on every screen. The knapsack and the card panel (with
// the card counters) move into the battle screen, the rune page (the slots) into the rune screen, and the XP bar out of the battle screen (playerManager
// shows and hides it itself). The Inspector's toggle wiring: the workshop's rows follow wsSwitch, the knapsack's
// "ScrollGroup" its "Switch" (bpSwitch), "kindsPanel" kindSwitch and "abilitiesPanel" abilitySwitch.
// Objects are named after uiManager's fields (what `show` prints).
using UnityEngine;
using UnityEngine.UI;

public partial class SceneBuilder
{
    partial void BuildUi()
    {
        Transform c = canvasObject.transform;
        ui.player = player;
        ui.narrator = narrator;
        ui.menuUI = menuPanel;
        ui.battleUI = battlePanel;
        ui.endGameUI = endGamePanel;
        ui.techTreeUI = techTreePanel;
        ui.runeUI = runePagePanel;
        ui.shopUI = shopPanel;

        Transform r = Ui("ResourcesPanel", c).transform;
        ui.soulText = Text("soulText", r);
        ui.minesText = Text("minesText", r);
        ui.runeEnergyText = Text("runeEnergyText", r);
        ui.timeFlaskText = Text("timeFlaskText", r);
        ui.timeFlaskTimeText = Text("timeFlaskTimeText", r);
        ui.enemyFragmentText = Text("enemyFragmentText", r);

        Transform m = menuPanel.transform;
        ui.difficultyText = Text("difficultyText", m);
        ui.recordWaveText = Text("recordWaveText", m);
        ui.starPanel = Stars("starPanel", m);

        Transform b = battlePanel.transform;
        ui.cashText = Text("cashText", b);
        ui.levelText = Text("levelText", b);
        ui.xpText = Text("xpText", b);
        playerXPBar.transform.SetParent(c, false);   // playerManager shows and hides it; it Awakes with the scene
        ui.xpBar = playerXPBar.GetComponent<healthBarManager>();
        ui.populationText = Text("populationText", b);
        ui.refreshPriceText = Text("refreshPriceText", b);
        ui.craftText = Text("craftText", b);
        ui.gameSpeedText = Text("gameSpeedText", b);
        ui.scoreText = Text("scoreText", b);
        ui.mdpsText = Text("mdpsText", b);
        ui.spoilsText = Text("spoilsText", b);
        cardPanelObject.transform.SetParent(b, false);    // playerManager shows it in card mode only
        ui.drawPileText = Text("drawPileText", cardPanelObject.transform);
        ui.handText = Text("handText", cardPanelObject.transform);
        ui.discardPileText = Text("discardPileText", cardPanelObject.transform);
        ui.fLongHoldImage = Image("fLongHoldImage", b);
        ui.fLongHoldImage.fillAmount = 0;
        ui.callButton = callButton;
        ui.newStarPanel = Stars("newStarPanel", b);
        ui.newStarPanel.gameObject.SetActive(false);
        ui.refreshPointer = Image("refreshPointer", b).gameObject;
        ui.xpPointer = Image("xpPointer", b).gameObject;
        ui.craftPointer = Image("craftPointer", b).gameObject;
        ui.refreshPointer.SetActive(false);
        ui.xpPointer.SetActive(false);
        ui.craftPointer.SetActive(false);
        ui.enemyInfoPanel = Object.Instantiate(textDisplayPrefab, b);
        ui.enemyInfoPanel.name = "enemyInfoPanel";
        ui.enemyInfoPanel.SetActive(false);
        ui.runicDisplay = Object.Instantiate(runicsDisplayPrefab, b).GetComponent<runicDisplayManager>();
        ui.runicDisplay.gameObject.name = "runicDisplay";
        ui.runicDisplay.gameObject.SetActive(false);

        ui.wsSwitch = Toggle("wsSwitch", b, null);
        foreach (upgradeItem u in workshop.upgradeItems)
        {
            ui.wsSwitch.onValueChanged.AddListener(u.gameObject.SetActive);
        }
        ui.wsSwitch.isOn = false;
        knapsackObject.transform.SetParent(b, false);
        ui.bpSwitch = knapsackObject.transform.Find("GameObject/BG/Switch").GetComponent<Toggle>();
        ui.bpSwitch.onValueChanged.AddListener(knapsackObject.transform.Find("GameObject/ScrollGroup").gameObject.SetActive);
        ui.bpSwitch.isOn = false;
        GameObject kinds = Ui("kindsPanel", b);
        ui.kindsIconHolder = new iconHolder[18];
        for (int i = 0; i < ui.kindsIconHolder.Length; i++)
        {
            ui.kindsIconHolder[i] = Holder("kind" + (i + 1), kinds.transform);
        }
        ui.kindSwitch = Toggle("kindSwitch", b, kinds.SetActive);
        ui.kindSwitch.isOn = false;
        GameObject abilities = Ui("abilitiesPanel", b);
        ui.abilityIconHolder = new iconHolder[6];
        for (int i = 0; i < ui.abilityIconHolder.Length; i++)
        {
            ui.abilityIconHolder[i] = Holder("ability" + (i + 1), abilities.transform);
        }
        ui.abilitySwitch = Toggle("abilitySwitch", b, abilities.SetActive);
        ui.abilitySwitch.isOn = false;

        Transform e = endGamePanel.transform;
        ui.endTitleText = Text("endTitleText", e);
        ui.endScoreText = Text("endScoreText", e);
        ui.endSpoilsCounter = Text("endSpoilsCounter", e);
        ui.continueButton = e.Find("backToMenu").GetComponent<Button>();

        Transform p = runePagePanel.transform;
        runePageObject.transform.SetParent(p, true);
        roots.Remove(runePageObject);
        runePageObject.SetActive(true);
        ui.ownedRunesDisplayPanel = ItemPanel("ownedRunesDisplayPanel", p);
        ui.runeBuffText = Text("runeBuffText", p);
        runeDisplayManager rd = Ui("runeDisplay", p, typeof(runeDisplayManager)).GetComponent<runeDisplayManager>();
        rd.runeSprite = Image("runeSprite", rd.transform);
        rd.title = Text("runeTitle", rd.transform);
        rd.statsDisplay = Text("runeStats", rd.transform);
        rd.putbackButton = Button("putBack", rd.transform, rd.putBack);
        rd.upgradeButton = Button("upgradeSelectedRune", rd.transform, rd.upgradeSelectedRune);
        rd.upgradeCostDisplay = Text("upgradeCost", rd.upgradeButton.transform);
        rd.shatterGainDisplay = Text("shatterGain", Button("shatterSelectedRune", rd.transform, rd.shatterSelectedRune).transform);
        rd.runeDisplayPanel = ui.ownedRunesDisplayPanel;
        rd.uimanager = ui;
        rd.player = player;
        rd.gameObject.SetActive(false);
        ui.runeDisplay = rd;

        battlePanel.SetActive(false);
        endGamePanel.SetActive(false);
        techTreePanel.SetActive(false);
        runePagePanel.SetActive(false);
        shopPanel.SetActive(false);
    }

    // three stars, full or empty
    starPanelManager Stars(string name, Transform parent)
    {
        starPanelManager s = Ui(name, parent, typeof(starPanelManager)).GetComponent<starPanelManager>();
        s.stars = new[] { Image("star1", s.transform), Image("star2", s.transform), Image("star3", s.transform) };
        s.emptyStar = new Sprite();
        s.emptyStar.name = "emptyStar";
        s.fullStar = new Sprite();
        s.fullStar.name = "fullStar";
        return s;
    }
}
