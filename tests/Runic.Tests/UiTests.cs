/*
 * Checks that the uiManager's texts, images and panels follow changes to player state, in the menu
 * and in battle. Two static properties read Game.scene on each access, so they always point at the
 * scene of the latest Game.Start. Most tests call playerManager methods or press buttons and keys,
 * then compare the UI's texts, sprite names, colours and active flags. StartBattle brings a game
 * past the menu for the four battle tests at the end.
 */
using UnityEngine;
using Xunit;

public class UiTests
{
    /// <summary>
    /// Not cached: the flask test restarts the game, and these properties must then return the new
    /// scene's objects.
    /// </summary>
    static uiManager ui { get { return Game.scene.ui; } }
    static playerManager player { get { return Game.scene.player; } }

    [Fact]
    public void CountersShowWhatThePlayerHolds()
    {
        Game.Start();
        // "Cash 25" after getting 5 means play starts with 20; after using 10 it reads 15.
        player.getCash(5);
        Assert.Equal("Cash 25", ui.cashText.text);
        player.useCash(10);
        Assert.Equal("Cash 15", ui.cashText.text);
        // 12000 souls are shown abbreviated as 12K; getMines(1, 2, …) puts 2 in the second of five
        // counters.
        player.getSoul(12000, false);
        Assert.Equal("Souls 12K", ui.soulText.text);
        player.getMines(1, 2, false);
        Assert.Equal("Mines 0/2/0/0/0", ui.minesText.text);
        player.setTutorialState(22);           // the step that waits for XP: buyXP goes through
        // At step 22 buying XP costs 4 cash: 15 becomes 11, and XP reads 4/12 with the bar at 4/12
        // ≈ 0.333, checked to three decimals.
        player.buyXP(4);
        Assert.Equal("Cash 11", ui.cashText.text);
        Assert.Equal("XP 4/12", ui.xpText.text);
        Assert.Equal(4f / 12, ui.xpBar.healthBar.fillAmount, 3);
        player.buyXP(4);                       // step 23 does not wait for XP
        Assert.Equal("Cash 11", ui.cashText.text);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void TheNarratorShowsTheLineOfTheStepAndThePointerWhatItWaitsFor()
    {
        Game.Start();
        // The narrator shows the line at the tutorial step's index; a step equal to the atlas
        // length, one past the last line, hides it.
        Assert.Equal(runicsAtlas.narrativeTextAtlas[0], ui.narrator.narrativeText.text);
        player.setTutorialState(19);
        Assert.Equal(runicsAtlas.narrativeTextAtlas[19], ui.narrator.narrativeText.text);
        Assert.True(ui.refreshPointer.activeSelf);
        Assert.Equal("wait", ui.narrator.continueImage.sprite.name);   // step 19 waits for the d key
        player.setTutorialState(20);
        Assert.False(ui.refreshPointer.activeSelf);
        player.setTutorialState(runicsAtlas.narrativeTextAtlas.Length);
        Assert.False(ui.narrator.gameObject.activeSelf);
    }

    [Fact]
    public void AnUnlockedFlasksTimeLeftIsRightFromTheFirstScreen()
    {
        Game.Start();
        // Souls and mines are set high enough before the purchase that unlocks the flask.
        player.soul = 1000;
        player.mines = new float[] { 100, 100, 0, 0, 0 };
        Game.Buy("origin", "flow");
        // With one flask per 1200 s, 3600 + 30 s ago gives three ready flasks and 30 s into the
        // fourth: 1200 − 30 = 1170 s, shown as 19:30, or 19:29 if a second passes.
        player.timeFlaskCollectedTime = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 3 * 1200 - 30;   // 3 flasks and 30 s ago
        player.savePlayerData();
        // The data is saved and the game restarted from the same home, so the timer must be right
        // on the first screen built from saved data.
        Game.Start(Game.home);
        Assert.Matches("timeFlaskTimeText: Next flask in 19:(30|29)", Game.Show());
    }

    [Fact]
    public void ARefreshThePlayerCannotPayFlashesThePrice()
    {
        Game.Start();
        player.setCash(0);
        Assert.False(player.canRefreshShop());
        // A second try while the warning still flashes must also fail and keep the warning.
        Assert.False(player.canRefreshShop());   // a second try while it flashes
        Assert.Equal("Not enough cash", ui.refreshPriceText.text);
        Assert.Equal(Color.red, ui.refreshPriceText.color);
        // After 1.5 s the price text returns to "Refresh 1" in white.
        Game.Wait(1.5f);
        Assert.Equal("Refresh 1", ui.refreshPriceText.text);
        Assert.Equal(Color.white, ui.refreshPriceText.color);
    }

    [Fact]
    public void TheMenuShowsTheDifficultyItsStarsAndRecord()
    {
        Game.Start();
        player.stars[2] = 2;
        player.maxWaves[2] = 37;
        // Two shifts reach difficulty 2, which shows stars[2] = 2 as two full stars and one empty,
        // and maxWaves[2] as the record.
        Game.Button("shiftDifficulty(1)");
        Game.Button("shiftDifficulty(1)");
        Assert.Equal("Difficulty 2", ui.difficultyText.text);
        Assert.Equal("Record Wave 37", ui.recordWaveText.text);
        Assert.Equal(new[] { "fullStar", "fullStar", "emptyStar" }, System.Array.ConvertAll(ui.starPanel.stars, s => s.sprite.name));
        // Reaching three stars at difficulty 2 opens the new star panel with its third star full.
        player.getStar(2, 3);
        Assert.True(ui.newStarPanel.gameObject.activeSelf);
        Assert.Equal("fullStar", ui.newStarPanel.stars[2].sprite.name);
    }

    [Fact]
    public void TheRunePageListsTheRunesNoSlotHolds()
    {
        Game.Start();
        // Both runes are built alike; only held is marked as equipped, so the page must list just
        // free, as a single child.
        runeData held = new runeData(5000), free = new runeData(5000);
        held.equipped = 1;
        player.receiveRune(held);
        player.receiveRune(free);
        Game.Button("enableRunePage");
        Game.Wait(0.1f);
        Assert.True(ui.runeUI.activeInHierarchy);
        Assert.False(ui.menuUI.activeSelf);
        Assert.Equal(1, ui.ownedRunesDisplayPanel.contents.transform.childCount);
        Assert.Same(free, ui.ownedRunesDisplayPanel.contents.GetComponentInChildren<runeItem>().runeData);
        ui.selectRuneData(free);
        Assert.True(ui.runeDisplay.gameObject.activeSelf);
        Assert.Same(free, ui.runeDisplay.selectedRuneData);
        Game.Button("disableRunePage");
        Assert.True(ui.menuUI.activeSelf);
        Assert.False(ui.runeUI.activeSelf);
        Assert.Empty(Engine.exceptions);
    }

    static void StartBattle()
    {
        Game.Start();
        Game.Button("shiftDifficulty(1)");     // past the tutorial
        Game.Button("onGameStart");
    }

    [Fact]
    public void PanelsOpenAndCloseOnTheirKeys()
    {
        StartBattle();
        Assert.True(ui.battleUI.activeSelf);
        Assert.False(ui.menuUI.activeSelf);
        GameObject workshop = Game.scene.workshop.upgradeItems[0].gameObject;
        GameObject knapsack = Game.scene.knapsackObject.transform.Find("GameObject/ScrollGroup").gameObject;
        GameObject kinds = ui.kindsIconHolder[0].transform.parent.gameObject;
        GameObject abilities = ui.abilityIconHolder[0].transform.parent.gameObject;
        // Each of these keys opens its own panel; pressing w and i again closes only those two.
        foreach (string k in new[] { "w", "b", "k", "a", "i" })
        {
            Game.Key(k);
        }
        Assert.True(ui.IGWSActivated && ui.bpActivated && workshop.activeSelf && knapsack.activeSelf);
        Assert.True(kinds.activeSelf && abilities.activeSelf && ui.enemyInfoPanel.activeSelf);
        Game.Key("w");
        Game.Key("i");
        Assert.False(ui.IGWSActivated || workshop.activeSelf || ui.enemyInfoPanel.activeSelf);
        // The enemy panel is opened again once enemies exist, and it must name the first enemy
        // from the enemy text atlas.
        Game.Wait(8);                          // the first enemies are on the field
        Game.Key("i");
        Enemy e = (Enemy)Game.scene.gm.enemiesList[0];
        Assert.Contains(((description)runicsAtlas.enemyTextAtlas[e.type.ToString()]).name + ": ", Game.Show());
        Game.Key("i");
        // A press and release outside the UI must close the knapsack, the kinds panel and the
        // abilities panel.
        Game.Run("press");                     // a click outside the UI closes the rest
        Game.Run("release");
        Assert.False(ui.bpActivated || knapsack.activeSelf || kinds.activeSelf || abilities.activeSelf);

        runic r = (runic)player.ownedRunics[0];
        r.select();
        Assert.True(ui.runicDisplay.gameObject.activeSelf);
        Assert.Equal(r.runicName, ui.runicDisplay.runicName.text);
        // q toggles the selected runic's display: the first press hides it, the second shows it
        // again.
        Game.Key("q");
        Assert.False(ui.runicDisplay.gameObject.activeSelf);
        Game.Key("q");
        Assert.True(ui.runicDisplay.gameObject.activeSelf);
        Game.Key("f");                         // buys XP
        Assert.Equal("XP 4/12", ui.xpText.text);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void ATierFiveRunicsFrameIsOrange()
    {
        StartBattle();
        // The shop is refilled with a list holding only Ancient Dragon, so shop slot 0 holds that
        // runic when it is clicked.
        Game.scene.gm.refreshShop(true, new System.Collections.Generic.List<runicData> { Game.scene.atlas.getRunicDataByID("Ancient Dragon") });
        Game.Wait(0.1f);
        Game.Run("mouse shop:0");
        Game.Run("press 1");
        Game.Run("release 1");
        Assert.Equal("Ancient Dragon", ui.runicDisplay.runicName.text);
        // The orange is given as bytes 255, 127, 0 and converted to Color so it can be compared
        // with the frame's colour.
        Assert.Equal((Color)new Color32(255, 127, 0, 255), ui.runicDisplay.frame.color);
    }

    [Fact]
    public void AnEquipmentDraggedBackOntoTheKnapsackStaysThereToBeDraggedAgain()
    {
        StartBattle();
        player.getRandomEquipmentInBP();
        Game.Key("b");
        // The item's image is taken before the drag so that it can be checked afterwards.
        UnityEngine.UI.Image item = Game.scene.knapsack.contentPanel.contents.GetComponentInChildren<equipmentItem>().GetComponent<UnityEngine.UI.Image>();
        Game.Run("ui equipmentItem(Clone) begindrag");
        Game.commands.UiEvent("ScrollGroup/Scroll View", "enter");   // back over the knapsack
        Game.Run("ui equipmentItem(Clone) enddrag");
        // Stands in for the dropping click by ending the drag of the first equipment found with
        // forceDragging set.
        foreach (GameObject g in Engine.sceneObjects)   // the click that drops it (no mouse messages under UI here)
        {
            abstractEquipment e = g.GetComponent<abstractEquipment>();
            if (e != null && e.forceDragging) { e.endDragging(); break; }
        }
        Game.Wait(0.1f);
        // The item must still exist, white and raycastable, so it can be picked up again.
        Assert.True(item != null);
        Assert.Equal(Color.white, item.color);
        Assert.True(item.raycastTarget);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void TheEndPanelShowsScoreAndSpoilsAndLeadsBackToTheMenu()
    {
        StartBattle();
        player.addScore(50);
        player.gainSpoil(2);
        Assert.Equal("Spoils 2", ui.spoilsText.text);
        Assert.False(ui.callButton.gameObject.activeSelf);
        // Taking down the wave 50 boss gives a star, and the call button must then appear.
        Game.scene.gm.onTakeDown(true, 50);    // the boss of wave 50: a star and the call
        Assert.True(ui.newStarPanel.gameObject.activeSelf);
        float score = player.score;
        Game.Button("reactCall");              // answering the call doubles score and spoils
        Assert.True(ui.endGameUI.activeSelf);
        Assert.False(ui.battleUI.activeSelf);
        // Score is read before the call and must come out doubled, for example 50 becomes "Score
        // 100".
        Assert.Equal("Score " + 2 * score, ui.endScoreText.text);
        // Continue stays disabled while the spoils count down; after 3 s they reach 0 and it
        // becomes clickable.
        Assert.False(ui.continueButton.interactable);
        Game.Wait(3);
        Assert.Equal("Spoils 0", ui.endSpoilsCounter.text);
        Assert.True(ui.continueButton.interactable);
        Game.Button("backToMenu");
        Assert.True(ui.menuUI.activeSelf);
        Assert.False(ui.endGameUI.activeSelf);
        // Back in the menu, the difficulty chosen before the battle is kept.
        Assert.Equal("Difficulty 1", ui.difficultyText.text);
    }
}
