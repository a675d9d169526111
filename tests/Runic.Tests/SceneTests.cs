/*
 * Starts the host in its named scenes (the shop panel, a runic's card, the text tester) and drives
 * each one with buttons, keys and console commands. Each test checks the text that Game.Show
 * renders and the live objects reached through Game.scene. Each test starts with its own
 * Game.Start call and ends by asserting that Engine.exceptions is empty.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// the scenes of the host's --scene NAME
public class SceneTests
{
    [Fact]
    public void TheShopPanelSellsFiveRunicsThatDRenewsForTheirPriceOntoTheBench()
    {
        Game.Start(sceneName: "shop");
        Game.Run("toggle toggleTutorialActivation off");
        Game.Button("onGameStart");
        var slots = Game.scene.shop.slots;
        string screen = Game.Show();
        Assert.Equal(5, slots.Count);
        for (int i = 0; i < 5; i++)
        {
            string id = slots[i].inSlotItem.runicID;
            // Each slot must render as, for example, "slot 1: Hunter  $ P  iconholder: Hunter",
            // where P comes from utils.calculatePrice on the slot item's tier, so the shown price
            // and the tier price rule must agree.
            Assert.Contains("slot " + (i + 1) + ": " + id + "  $ " + utils.calculatePrice(slots[i].inSlotItem.tier) + "  iconholder: " + id, screen);
        }
        // The items are copied into an array so that after the d key the two sequences are
        // compared element by element; the assertion passes if any slot holds a different item.
        runicData[] before = slots.ConvertAll(s => s.inSlotItem).ToArray();
        Game.Key("d");
        Assert.NotEqual(before, slots.ConvertAll(s => s.inSlotItem).ToArray());

        playerManager player = Game.scene.player;
        // The first slot the starting cash can pay for; the test needs at least one, since k of -1
        // would make slots[k] throw.
        int k = slots.FindIndex(s => s.price <= player.cash);
        float cash = player.cash;
        Game.Button("purchase:" + (k + 1));
        Assert.Equal(cash - slots[k].price, player.cash);
        Assert.False(slots[k].gameObject.activeSelf);
        Assert.Equal(slots[k].inSlotItem.runicID, ((runic)Game.scene.gm.specGrids[2, 0].placedObject).runicID);   // beside Hunter and Vanguard

        // With no cash, a purchase on a still active slot must change nothing: cash stays 0 and
        // the slot stays shown.
        player.setCash(0);
        int j = slots.FindIndex(s => s.gameObject.activeSelf);
        Game.Button("purchase:" + (j + 1));
        Assert.Equal(0, player.cash);
        Assert.True(slots[j].gameObject.activeSelf);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void AThirdEqualRunicBoughtAtTheShopPanelMergesWithTheOneOnTheBoard()
    {
        Game.Start(sceneName: "shop");
        Game.Run("toggle toggleTutorialActivation off");
        Game.Button("onGameStart");
        Game.Wait(0.1f);
        var slots = Game.scene.shop.slots;
        runicData hunter = Game.scene.atlas.getRunicDataByID("Hunter");
        // Both first slots hold Hunter, so the two purchases give known, equal runics.
        slots[0].setItem(hunter);
        slots[1].setItem(hunter);
        Game.Button("purchase:1");              // a second Hunter, beside the first on the bench
        // One Hunter moves from the bench onto the board, and population counts it as 1, so the
        // merge has one copy on the board and one on the bench.
        Game.Run("drag spec:2,0 friendly:2,2");
        Assert.Contains("population 1/", Game.Show());
        Game.Button("purchase:2");              // the third: both go, a Hunter of two stars comes
        Game.Wait(0.1f);
        string screen = Game.Show();
        // The merge takes both copies away: the board count drops to 0, friendly 2,2 is empty and
        // a two-star Hunter is shown.
        Assert.Contains("population 0/", screen);
        Assert.Contains("Hunter *2", screen);
        Assert.Null(Game.scene.gm.friendlyGrids[2, 2].placedObject);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void TheCardShowsTheNamedRunicsTextsKindsAndSkill()
    {
        Game.Start(sceneName: "card:Hunter");
        string screen = Game.Show();
        Assert.Contains("runicName: Hunter", screen);
        Assert.Contains("simpleDescription: " + ((description)Game.scene.atlas.runicTextAtlas["Hunter"]).simple_description, screen);
        Assert.Contains("kind1: Marksman", screen);
        Assert.Contains("kind2: Human", screen);
        Assert.Contains("skill: Rapid Shot", screen);
        // A second Game.Start in the same test switches to another card; Human sits in kind2 for
        // Hunter but in kind3 for Vanguard, so the slot each kind lands in is pinned per runic.
        Game.Start(sceneName: "card:Vanguard");
        screen = Game.Show();
        Assert.Contains("runicName: Vanguard", screen);
        Assert.Contains("kind1: Knight", screen);
        Assert.Contains("kind3: Human", screen);
        Assert.Contains("skill: Smash", screen);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void TheTextTesterWritesTwoDescriptionsIntoTheHomesTextsAndPrintsThem()
    {
        Game.Start(sceneName: "texttester");
        TextWriter stderr = Console.Error;
        StringWriter printed = new StringWriter();
        // Console.Error is captured only for the two presses and restored in finally, so a failing
        // press does not leave it redirected for later tests.
        Console.SetError(printed);
        try
        {
            Game.Button("WriteData");
            Game.Button("ReadData");
        }
        finally { Console.SetError(stderr); }
        string texts = File.ReadAllText(Path.Combine(Game.home, "StreamingAssets", "textCNS.json"));
        Assert.Contains("\"name\":\"Crescent\"", texts);
        Assert.Contains("\"name\":\"Vanguard\"", texts);
        // Whatever the read printed must contain the whole written file, trimmed.
        Assert.Contains(texts.Trim(), printed.ToString());
        // The source tree's copy must not gain "Crescent", so the write has to land under
        // Game.home, not in the repository.
        Assert.DoesNotContain("Crescent", File.ReadAllText(Path.Combine(SceneBuilder.RepoRoot(), "src", "Assets", "StreamingAssets", "textCNS.json")));
        Assert.Empty(Engine.exceptions);
    }
}
