/*
 * Keeps the battle, menu, end, tech tree, shop and rune screens in step with the player. Each
 * update method rewrites one label as an atlas label, a space and a value, and updateAllInfo runs
 * all the counter updates at once. Screen changes swap which root objects are active. The
 * right-hand panels (runic, enemy, rune) open and close from input handlers and selections, and
 * the icon rows are rebuilt from the lists of kinds and abilities they are given. Short coroutines
 * flash warnings over the refresh and craft labels, and the tutorial pointers follow the tutorial
 * state.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// the game's screen: counters, panels, switches, narrator and displays; it hands on to the display managers.
// Labels come from runicsAtlas.UITextAtlas (UItextCNS.json, uiString): 0 Cash, 1 Souls, 2 Level, 3 XP,
// 4 Population, 5 Refresh, 6 Score, 8 Max DPS, 9 Spoils, 10 Crafts left, 11 Rune Energy, 12 Time Flask,
// 13 Enemy Shards, 14 Difficulty, 15 Record Wave, 16 Next flask in, 17 Game Over, 19 Draw pile,
// 20 Discard pile, 21 Hand, 22 Speed, 23 Mines, 24 Not enough cash, 25 No crafts left, 26 Enemies.
public class uiManager : MonoBehaviour
{
    /// <summary>
    /// The player whose record waves, stars and tech tree the menu and tech-tree methods read; the
    /// counter updates instead take a player as a parameter.
    /// </summary>
    public playerManager player;

    // the screens
    public GameObject menuUI;
    public GameObject battleUI;
    public GameObject endGameUI;
    public GameObject techTreeUI;
    public GameObject runeUI;
    public GameObject shopUI;

    // counters
    public TextMeshProUGUI cashText;
    public TextMeshProUGUI soulText;
    public TextMeshProUGUI minesText;
    public TextMeshProUGUI runeEnergyText;
    public TextMeshProUGUI timeFlaskText;
    public TextMeshProUGUI timeFlaskTimeText;
    public TextMeshProUGUI enemyFragmentText;
    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI mdpsText;
    public TextMeshProUGUI spoilsText;
    public TextMeshProUGUI levelText;
    public TextMeshProUGUI xpText;
    public healthBarManager xpBar;
    public TextMeshProUGUI populationText;
    public TextMeshProUGUI refreshPriceText;
    public TextMeshProUGUI craftText;
    public TextMeshProUGUI drawPileText;
    public TextMeshProUGUI handText;
    public TextMeshProUGUI discardPileText;
    public TextMeshProUGUI gameSpeedText;
    public Image fLongHoldImage;

    // menu and end of game
    public TextMeshProUGUI difficultyText;
    public TextMeshProUGUI recordWaveText;
    public starPanelManager starPanel;
    public starPanelManager newStarPanel;
    public TextMeshProUGUI endTitleText;
    public TextMeshProUGUI endScoreText;
    public TextMeshProUGUI endSpoilsCounter;
    public Button continueButton;
    public Button callButton;

    // panels and switches
    public Toggle abilitySwitch;
    public Toggle kindSwitch;
    public Toggle bpSwitch;
    public Toggle wsSwitch;
    /// <summary>
    /// Mirrors of wsSwitch and bpSwitch, flipped by inGameWSActivate and backpackActivate and
    /// written back onto the toggles.
    /// </summary>
    public bool IGWSActivated;
    public bool bpActivated;
    public GameObject enemyInfoPanel;
    public runicDisplayManager runicDisplay;
    /// <summary>
    /// The runic whose panel runicPanelActivate opens; while it is null that method can only close
    /// the panel.
    /// </summary>
    public runic selectedRunic;
    /// <summary>
    /// Fixed rows of icon slots; kinds or abilities beyond their length get no icon.
    /// </summary>
    public iconHolder[] kindsIconHolder;
    public iconHolder[] abilityIconHolder;

    // rune page
    public itemPanel ownedRunesDisplayPanel;
    public runeDisplayManager runeDisplay;
    public TextMeshProUGUI runeBuffText;

    // tutorial
    public narratorManager narrator;
    public GameObject refreshPointer;
    public GameObject xpPointer;
    public GameObject craftPointer;

    /// <summary>
    /// Both updateTimeFlaskInfo overloads run: the flask count first, then the countdown.
    /// </summary>
    public void updateAllInfo(playerManager p)
    {
        updateCashInfo(p.cash);
        updateSoulInfo(p.soul);
        updateMinesInfo(p.mines);
        updateRuneEnergyInfo(p.runeEnergy);
        updateTimeFlaskInfo(p.timeFlask);
        updateTimeFlaskInfo(p);
        updateEnemyFragmentInfo(p.enemyShards);
        updateScoreInfo(p.score);
        // Max DPS is read from the static playerManager.maxDPS, not from p.
        updateMDPSInfo(playerManager.maxDPS);
        updateSpoilsInfo(p);
        updatePlayerXPandLevel(p);
        updatePopulationInfo(p);
        updateRefreshPriceInfo(p);
        updateCraftAvailable(p);
        updateCardGroupsCounts(p);
    }

    public void onPlayerReinitialized(playerManager p)
    {
        updateAllInfo(p);
    }

    public void updateCashInfo(float cash)
    {
        cashText.text = runicsAtlas.UITextAtlas[0] + " " + utils.floatToStr(cash);
    }

    public void updateSoulInfo(float soul)
    {
        soulText.text = runicsAtlas.UITextAtlas[1] + " " + utils.floatToStr(soul);
    }

    /// <summary>
    /// Values are joined with slashes after the label, so three mines give three parts separated by
    /// two slashes; an empty array leaves only the label and a space.
    /// </summary>
    public void updateMinesInfo(float[] mines)
    {
        string text = runicsAtlas.UITextAtlas[23] + " ";
        for (int i = 0; i < mines.Length; i++)
        {
            if (i != 0)
            {
                text += "/";
            }
            text += utils.floatToStr(mines[i]);
        }
        minesText.text = text;
    }

    public void updateRuneEnergyInfo(float energy)
    {
        runeEnergyText.text = runicsAtlas.UITextAtlas[11] + " " + utils.floatToStr(energy);
    }

    public void updateTimeFlaskInfo(float timeFlask)
    {
        timeFlaskText.text = runicsAtlas.UITextAtlas[12] + " " + utils.floatToStr(timeFlask);
    }

    // the time until the next flask, once the flask is unlocked
    public void updateTimeFlaskInfo(playerManager p)
    {
        timeFlaskTimeText.gameObject.SetActive(p.unlockedTimeFlask);
        long now = p.currTime >= 0 ? p.currTime : System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();   // -1 until its first endOfSecond
        // The countdown restarts every timeFlaskTicks seconds from the last collection: with 3600
        // ticks, collected at 1000 and now 1750, 750 % 3600 = 750 have passed and 2850 are left.
        // While the collected time is 0 or less, the full period is shown.
        int left = (int)(p.timeFlaskTicks - (p.timeFlaskCollectedTime > 0 ? (now - p.timeFlaskCollectedTime) % p.timeFlaskTicks : 0));
        // Minutes are not padded and seconds always take two digits, so 2850 shows 47:30 and 65
        // shows 1:05.
        timeFlaskTimeText.text = runicsAtlas.UITextAtlas[16] + " " + (left / 60).ToString() + ":" + (left % 60).ToString("00");
    }

    public void updateEnemyFragmentInfo(float shards)
    {
        enemyFragmentText.text = runicsAtlas.UITextAtlas[13] + " " + utils.floatToStr(shards);
    }

    public void updateScoreInfo(float score)
    {
        scoreText.text = runicsAtlas.UITextAtlas[6] + " " + utils.floatToStr(score);
    }

    public void updateMDPSInfo(float maxDPS)
    {
        mdpsText.text = runicsAtlas.UITextAtlas[8] + " " + utils.floatToStr(maxDPS);
    }

    public void updateSpoilsInfo(playerManager p)
    {
        spoilsText.text = runicsAtlas.UITextAtlas[9] + " " + p.numSpoils.ToString();
    }

    public void updatePlayerXPandLevel(playerManager p)
    {
        levelText.text = runicsAtlas.UITextAtlas[2] + " " + p.playerLevel.ToString();
        xpText.text = runicsAtlas.UITextAtlas[3] + " " + utils.floatToStr(p.playerXP, true, true, false) + "/" + utils.floatToStr(p.xpUntilUpgrade, true, true, false);
        // The bar gets the share of XP earned towards the next level, e.g. 30 of 120 fills it to
        // 0.25.
        xpBar.setHealthBar(p.playerXP / p.xpUntilUpgrade);
    }

    public void updatePopulationInfo(playerManager p)
    {
        populationText.text = runicsAtlas.UITextAtlas[4] + " " + p.currentPopulation.ToString() + "/" + p.getMaxPopulation().ToString();
    }

    public void updateRefreshPriceInfo(playerManager p)
    {
        refreshPriceText.text = runicsAtlas.UITextAtlas[5] + " " + p.refreshCost.ToString();
    }

    public void updateCraftAvailable(playerManager p)
    {
        craftText.text = runicsAtlas.UITextAtlas[10] + " " + p.craftingAvaliable.ToString();
    }

    public void updateCardGroupsCounts(playerManager p)
    {
        drawPileText.text = runicsAtlas.UITextAtlas[19] + " " + p.drawPile.Count.ToString();
        handText.text = runicsAtlas.UITextAtlas[21] + " " + p.hand.Count.ToString();
        discardPileText.text = runicsAtlas.UITextAtlas[20] + " " + p.discardpile.Count.ToString();
    }

    public void updateGameSpeedDisplay(int speed)
    {
        gameSpeedText.text = runicsAtlas.UITextAtlas[22] + " x" + speed.ToString();
    }

    public void flickerPriceText()
    {
        // Flashes the not-enough-cash label in place of the refresh price.
        StartCoroutine(flicker(refreshPriceText, runicsAtlas.UITextAtlas[24]));
    }

    public void flickerCraftText(playerManager p)
    {
        // Flashes the no-crafts-left label over the craft counter.
        StartCoroutine(flicker(craftText, runicsAtlas.UITextAtlas[25]));
    }

    // the text shows the warning in red three times, then what it showed before (once: not again while it flashes)
    IEnumerator flicker(TextMeshProUGUI text, string warning)
    {
        // If the label already shows the warning, a flash is running, and saving its text now
        // would store the warning as the content to restore; so a second call while flashing does
        // nothing.
        if (text.text == warning)
        {
            yield break;
        }
        string content = text.text;
        // Three rounds of 0.2 s warning and 0.2 s normal text, 1.2 s in all, ending on the saved
        // text in white.
        for (int i = 0; i < 3; i++)
        {
            text.text = warning;
            text.color = Color.red;
            yield return new WaitForSeconds(0.2f);
            text.text = content;
            text.color = Color.white;
            yield return new WaitForSeconds(0.2f);
        }
    }

    public void onFLongHold(float heldSecs, float longPressSecs)
    {
        // The hold indicator fills by the held share, e.g. 0.5 s of a 2 s long press gives 0.25.
        fLongHoldImage.fillAmount = heldSecs / longPressSecs;
    }

    public void onGameStart(playerManager p)
    {
        menuUI.SetActive(false);
        endGameUI.SetActive(false);
        battleUI.SetActive(true);
        // The new-stars panel is hidden at each start; updateStars shows it again.
        newStarPanel.gameObject.SetActive(false);
    }

    public void onGameEnd(playerManager p, int endType)
    {
        battleUI.SetActive(false);
        endGameUI.SetActive(true);
        endTitleText.text = runicsAtlas.UITextAtlas[17];
        endScoreText.text = runicsAtlas.UITextAtlas[6] + " " + utils.floatToStr(p.score);
        // Passing null twice makes keepUpdateSpoils fall back to the end panel's own counter and
        // continue button.
        keepUpdateSpoils(p, null, null);
    }

    public void backToMenu(playerManager p)
    {
        endGameUI.SetActive(false);
        battleUI.SetActive(false);
        menuUI.SetActive(true);
        updateAllInfo(p);
        // gameManager sits on this same object, and its current difficulty refills the difficulty,
        // record wave and stars on the menu.
        onMenuDifficultyModified(GetComponent<gameManager>().difficulty);
    }

    // the spoils still to uncover; continue only when none are left (the end panel's when none are given)
    public void keepUpdateSpoils(playerManager p, TextMeshProUGUI counter, Button continueButton)
    {
        // Each null argument falls back to the matching field, so another screen can pass its own
        // counter and button instead.
        if (counter == null)
        {
            counter = endSpoilsCounter;
        }
        if (continueButton == null)
        {
            continueButton = this.continueButton;
        }
        counter.text = runicsAtlas.UITextAtlas[9] + " " + p.numSpoils.ToString();
        continueButton.interactable = p.numSpoils <= 0;
    }

    public void onMenuDifficultyModified(int difficulty)
    {
        difficultyText.text = runicsAtlas.UITextAtlas[14] + " " + difficulty.ToString();
        // difficulty indexes player.maxWaves and player.stars directly, so it must lie within both
        // arrays.
        recordWaveText.text = runicsAtlas.UITextAtlas[15] + " " + player.maxWaves[difficulty].ToString();
        starPanel.updateStars(player.stars[difficulty]);
    }

    public void updateStars(int stars, int index)
    {
        newStarPanel.gameObject.SetActive(true);
        // Only index reaches the panel, which is made visible before it is filled.
        newStarPanel.updateStars(index);
    }

    public void activateCall(bool active)
    {
        callButton.gameObject.SetActive(active);
    }

    // the workshop panel follows wsSwitch, the knapsack bpSwitch, the kinds and abilities panels their switches
    public void inGameWSActivate()
    {
        IGWSActivated = !IGWSActivated;
        // Setting isOn keeps the switch's look in step with the flag.
        wsSwitch.isOn = IGWSActivated;
    }

    public void backpackActivate()
    {
        bpActivated = !bpActivated;
        bpSwitch.isOn = bpActivated;
    }

    // i: the kinds of enemy on the field, each with its description
    public void enemyPanelActivate()
    {
        // The panel flips first, and the list is rebuilt on every call, including one that has
        // just closed it.
        enemyInfoPanel.SetActive(!enemyInfoPanel.activeSelf);
        string text = "";
        HashSet<int> shown = new HashSet<int>();
        foreach (Enemy e in GetComponent<gameManager>().enemiesList)
        {
            // HashSet.Add returns false for a type already listed, so each enemy type appears
            // once, however many of it are on the field.
            if (shown.Add(e.type))
            {
                // The type number, as a string, is the key into enemyTextAtlas.
                description d = (description)runicsAtlas.enemyTextAtlas[e.type.ToString()];
                text += d.name + ": " + d.simple_description + "\n";
            }
        }
        enemyInfoPanel.GetComponent<textDisplay>().updateDisplay(runicsAtlas.UITextAtlas[26], text);
    }

    // q, and runic.select / unselect: the panel of the selected runic opens, or closes when it is open or none is
    public void runicPanelActivate()
    {
        if (runicDisplay.gameObject.activeSelf || selectedRunic == null)
        {
            // loseSelected runs before the panel hides, both here and in closeAllRightPanels.
            runicDisplay.loseSelected();
            runicDisplay.gameObject.SetActive(false);
        }
        else
        {
            runicDisplay.gameObject.SetActive(true);
            runicDisplay.updateDisplay(selectedRunic);
        }
    }

    public void closeAllRightPanels()
    {
        runicDisplay.loseSelected();
        runicDisplay.gameObject.SetActive(false);
        enemyInfoPanel.SetActive(false);
    }

    public void enableTechTree()
    {
        menuUI.SetActive(false);
        techTreeUI.SetActive(true);
        // The player's tech tree object is shown only while this screen is open and is hidden
        // again in disableTechTree.
        player.ownedTechTree.gameObject.SetActive(true);
    }

    public void disableTechTree()
    {
        player.ownedTechTree.gameObject.SetActive(false);
        techTreeUI.SetActive(false);
        menuUI.SetActive(true);
    }

    public void enableShopPanel()
    {
        menuUI.SetActive(false);
        shopUI.SetActive(true);
    }

    public void disableShopPanel()
    {
        shopUI.SetActive(false);
        menuUI.SetActive(true);
    }

    // the rune page with the player's runes that no slot holds, draggable onto the slots
    public void enableRunePage(playerManager p)
    {
        menuUI.SetActive(false);
        runeUI.SetActive(true);
        // Clearing first keeps repeated openings from listing the same runes twice.
        ownedRunesDisplayPanel.removeAllItems();
        foreach (runeData rd in p.ownedRunes)
        {
            if (rd.equipped == 0)
            {
                ownedRunesDisplayPanel.getItem(rd, true);
            }
        }
        // The page's buff is recomputed each time the page opens.
        p.ownedRunePage.updateBuff();
    }

    public void disableRunePage()
    {
        runeDisplay.loseSelected();
        runeDisplay.gameObject.SetActive(false);
        runeUI.SetActive(false);
        menuUI.SetActive(true);
    }

    public void updateRuneBuffDisplay(runePageBuffs buffs)
    {
        string text = "";
        // Each buff index doubles as the key into runeEntriesTextAtlas. Zero buffs and indexes
        // with no entry are left out, and each kept line reads name, "+ ", the value and the
        // description.
        for (int i = 0; i < buffs.buffs.Length; i++)
        {
            if (buffs.buffs[i] != 0 && runicsAtlas.runeEntriesTextAtlas.ContainsKey(i.ToString()))
            {
                description d = (description)runicsAtlas.runeEntriesTextAtlas[i.ToString()];
                text += d.name + "+ " + utils.floatToStr(buffs.buffs[i], true, false, false) + d.simple_description + "\n";
            }
        }
        runeBuffText.text = text;
    }

    public void selectRune(rune r)
    {
        // The previous selection is dropped before a new rune is shown; the rune and runeData
        // overloads differ only in what updateDisplay receives.
        runeDisplay.loseSelected();
        runeDisplay.gameObject.SetActive(true);
        runeDisplay.updateDisplay(r);
    }

    public void unselectRune(rune r)
    {
        runeDisplay.loseSelected();
        runeDisplay.gameObject.SetActive(false);
    }

    public void selectRuneData(runeData rd)
    {
        runeDisplay.loseSelected();
        runeDisplay.gameObject.SetActive(true);
        runeDisplay.updateDisplay(rd);
    }

    public void unselectRuneData(runeData rd)
    {
        runeDisplay.loseSelected();
        runeDisplay.gameObject.SetActive(false);
    }

    // one icon per kind on the board, the activated and the most counted first
    public void updateKindsDisplayer(List<abstractKind> kinds)
    {
        // Sort orders the caller's own list in place, by abstractKind's comparison.
        kinds.Sort();
        // All holders are hidden first, so slots left over from a longer earlier list do not stay
        // visible.
        foreach (iconHolder holder in kindsIconHolder)
        {
            holder.gameObject.SetActive(false);
        }
        for (int i = 0; i < kinds.Count && i < kindsIconHolder.Length; i++)
        {
            kindsIconHolder[i].gameObject.SetActive(true);
            kindsIconHolder[i].generateIcon(kinds[i]);
        }
    }

    public void updateAbilityDisplayer(List<abstractAbility> abilities)
    {
        foreach (iconHolder holder in abilityIconHolder)
        {
            holder.gameObject.SetActive(false);
        }
        int i = 0;
        foreach (abstractAbility ability in abilities)
        {
            // Only learned abilities (level above 0) get an icon, packed from slot 0: i moves on
            // only when an icon is placed, so a level-0 ability leaves no gap.
            if (ability.skillLevel > 0 && i < abilityIconHolder.Length)
            {
                abilityIconHolder[i].gameObject.SetActive(true);
                abilityIconHolder[i].generateIcon(ability.abilityImage);
                abilityIconHolder[i].icon.GetComponent<iconManager>().setIconInfo(ability);
                i++;
            }
        }
    }

    public void setNarrative(string text, float flickerTime, bool flicker = false)
    {
        narrator.updateText(text, flickerTime, flicker);
    }

    // the tutorial's steps that wait for the refresh (d), the XP (f) and the craft (c) point at them
    public void tutorialStateUpdate(int state)
    {
        // States are stored with gameManager.statusPrefix added, so the step is the state minus
        // it. Every call sets all three pointers, so each one goes off as soon as the step leaves
        // its list.
        int step = state - gameManager.statusPrefix;
        refreshPointer.SetActive(step == 19 || step == 31 || step == 58);
        xpPointer.SetActive(step == 22 || step == 29);
        craftPointer.SetActive(step == 54);
    }
}
