/*
 * Starts the game with Game.Start and checks what its loaders built from the shipped data. The
 * checks cover the runic atlas with its tiers, kinds, skills and powers, the level table that
 * drives the player's XP and draw chances, the workshop's upgrade lines, the text for every key
 * the code looks up, and the player save. Reflection over the skill class's assembly gives the set
 * of skill class names, which the runics' and equipments' skill names must match in both
 * directions. The save test writes to Application.persistentDataPath and reads back from there,
 * leaving the shipped save as it was.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The shipped data (src/Assets/Datas, src/Assets/StreamingAssets) as the game's own loaders read it.
public class DataTests
{
    /// <summary>
    /// Every type in t's assembly that derives from t at any depth; IsSubclassOf leaves t itself
    /// out, so the skill base class never appears among the names.
    /// </summary>
    static IEnumerable<Type> Subclasses(Type t)
    {
        return t.Assembly.GetTypes().Where(x => x.IsSubclassOf(t));
    }

    [Fact]
    public void TheAtlasReadsTheRunicsWithTheirTiersKindsAndSkills()
    {
        runicsAtlas atlas = Game.Start().atlas;
        Assert.Empty(Engine.exceptions);
        // Runics per tier across the five tiers; their sum, 10 + 8 + 9 + 8 + 7 = 42, is the
        // library size checked next.
        Assert.Equal(new[] { 10, 8, 9, 8, 7 }, atlas.runicLibraryByTier.Select(l => l.Count));
        Assert.Equal(42, atlas.library.Count);
        // the tutorial's fixed shops: [0][0] [0][4] at the start, [0][1] [0][0] at 19, [1][2] [1][0] [1][1] at 31, [0][3] [0][7] at 58
        string[][] expected =
        {
            new[] { "Vanguard", "Hunter", "Footman", "TidalCaller", "FrostElemental", "Tinker", "Wolf", "Serpant" },
            new[] { "Skeleton Archer", "Engineer", "Lightning Elemental" },
        };
        // Only the first entries of tiers 0 and 1 are compared, in file order, because the
        // tutorial's fixed shops pick runics by these indices; reordering the data would hand the
        // tutorial other runics.
        for (int t = 0; t < 2; t++)
            Assert.Equal(expected[t], atlas.runicLibraryByTier[t].Take(expected[t].Length).Select(r => r.runicID));

        runicData hunter = atlas.getRunicDataByID("Hunter");
        Assert.Equal(new float[] { 10, 2, 150, 6, 1, 50, 1 }, hunter.getRunicStatsInfo());
        Assert.Equal(new[] { "Marksman" }, hunter.runicClass);
        Assert.Equal(new[] { "Human" }, hunter.runicRace);
        Assert.Equal("RapidShot", hunter.skillName);
        runicData serpant = atlas.getRunicDataByID("Serpant");
        Assert.Equal(new[] { "Ocean", "Dragon" }, serpant.runicRace);
        Assert.Equal(4, atlas.getRunicDataByID("Sun Priest").tier);

        // A runic's skillName must be one of these class names.
        HashSet<string> skills = new HashSet<string>(Subclasses(typeof(skill)).Select(t => t.Name));
        foreach (runicData r in atlas.library)
        {
            Assert.Contains(r.skillName, skills);
            // Each class name must resolve in kindsAtlas to a kind of kindtype classKind, and each
            // race name to raceKind; a missing key or a kind filed under the wrong list fails
            // here.
            foreach (string c in r.runicClass) Assert.Equal(kindType.classKind, ((abstractKind)atlas.kindsAtlas[c]).kindtype);
            foreach (string c in r.runicRace) Assert.Equal(kindType.raceKind, ((abstractKind)atlas.kindsAtlas[c]).kindtype);
        }
        // every kind on enough runics to reach its last threshold
        foreach (abstractKind k in atlas.kindsAtlas.Values)
            Assert.True(runicsAtlas.getAllRunicsOfAKind(k.kindID).Count >= k.threshold.Max(), k.kindID);
        // every skill class comes with a runic or as an equipment
        HashSet<string> reachable = new HashSet<string>(atlas.library.Select(r => r.skillName));
        // Equipment skills are added to the runics' skills so that the equality below checks both
        // ways: no skill class is left without a source, and no source names a class that does not
        // exist.
        foreach (equipmentData e in atlas.allEquipmentsLibrary) reachable.Add(e.skillid);
        Assert.Equal(skills.OrderBy(s => s), reachable.OrderBy(s => s));
        Assert.Equal(6, runicsAtlas.positivePowers.Count);
        Assert.Equal(10, runicsAtlas.negativePowers.Count);
    }

    [Fact]
    public void TheLevelTableRaisesThePlayerToSixteenWithRisingChances()
    {
        SceneBuilder s = Game.Start();
        List<levelData> levels = s.atlas.allLevelDatas;
        Assert.Equal(16, levels.Count);
        for (int i = 0; i < levels.Count; i++)
        {
            Assert.Equal(100, levels[i].chance.Sum());
            // At every level the chances sum to 100, and from one level to the next the first
            // chance never rises and the fifth never falls.
            if (i > 0) Assert.True(levels[i].chance[0] <= levels[i - 1].chance[0] && levels[i].chance[4] >= levels[i - 1].chance[4]);
        }
        // From level 1 the first upgrade needs 12 XP, so 11 XP leaves the player at level 1.
        s.player.setLevel(1);
        Assert.Equal(12, s.player.xpUntilUpgrade);
        s.player.setXP(11);
        Assert.Equal(1, s.player.playerLevel);
        // The 29 XP carries over between levels: 12 reach level 2, 16 more reach level 3, and 1 is
        // left; the player then draws with 70/25/5/0/0.
        s.player.setXP(12 + 16 + 1);
        Assert.Equal(3, s.player.playerLevel);
        Assert.Equal(1, s.player.playerXP);
        Assert.Equal(new float[] { 70, 25, 5, 0, 0 }, s.player.drawChance);
        // A very large amount stops at level 16, and drawChance is then the last level's own
        // array, not a copy.
        s.player.setXP(100000);
        Assert.Equal(16, s.player.playerLevel);
        Assert.Same(levels[15].chance, s.player.drawChance);
    }

    [Fact]
    public void TheWorkshopReadsItsFourLines()
    {
        inGameWorkShop ws = Game.Start().workshop;
        Assert.Equal(new float[] { 10, 20, 30, 40, 50 }, ws.upgradeItems[0].stats);
        Assert.Equal(new float[] { 5, 10, 20, 35, 50 }, ws.upgradeItems[0].prices);
        Assert.Equal(new float[] { 5, 10, 15, 20, 25 }, ws.upgradeItems[1].stats);
        Assert.Equal(new float[] { 4, 8, 16, 28, 40 }, ws.upgradeItems[2].prices);
        Assert.Equal(new float[] { 10, 20, 30, 40, 50 }, ws.upgradeItems[3].stats);
        // At level 2 the attack-speed line reads its second stat, 10, so attack speed is 1 +
        // 10/100 = 1.1.
        ws.upgradeItems[1].level = 2;
        Assert.Equal(1.1f, ws.getUpgradedAttackSpeed());
    }

    [Fact]
    public void EveryKeyTheCodeLooksUpHasAText()
    {
        SceneBuilder s = Game.Start();
        Game.Button("enableTechTree");
        Game.Wait(0.1f);
        runicsAtlas atlas = s.atlas;
        foreach (runicData r in atlas.library) Assert.True(atlas.runicTextAtlas.ContainsKey(r.runicID), r.runicID);
        foreach (Type t in Subclasses(typeof(skill))) Assert.True(runicsAtlas.skillsTextAtlas.ContainsKey(t.Name), t.Name);
        foreach (abstractNode n in s.techTree.allNodes) Assert.True(atlas.nodeTextAtlas.ContainsKey(n.nodeID), n.name + ":" + n.nodeID);
        foreach (string k in atlas.kindsAtlas.Keys) Assert.NotNull(((abstractKind)atlas.kindsAtlas[k]).kindName);
        foreach (abstractAbility a in s.player.ownedAbilities) Assert.True(runicsAtlas.abilityTextAtlas.ContainsKey(a.abilityID), a.abilityID);
        foreach (string k in Enum.GetNames(typeof(spoilKind)).Concat(new[] { "rune1", "rune2", "rune3" }))
            Assert.True(runicsAtlas.spoilsTextAtlas.ContainsKey(k), k);
        // Rune entry texts are keyed by the numbers 0 to 17 written as strings, and enemy texts by
        // each index of enemyData.types.
        for (int i = 0; i < 18; i++) Assert.True(runicsAtlas.runeEntriesTextAtlas.ContainsKey(i.ToString()));
        for (int i = 0; i < enemyData.types.Length; i++) Assert.True(runicsAtlas.enemyTextAtlas.ContainsKey(i.ToString()));
        // Both counts are fixed, so adding or removing an entry in either table changes these
        // numbers.
        Assert.Equal(70, runicsAtlas.narrativeTextAtlas.Length);
        Assert.Equal(27, runicsAtlas.UITextAtlas.Length);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void ANewSaveIsLoadedAndWhatIsSavedReadsBackUnchanged()
    {
        SceneBuilder s = Game.Start();
        string shipped = File.ReadAllText(Path.Combine(SceneBuilder.RepoRoot(), "src/Assets/StreamingAssets/playerData.json"));
        // The shipped save equals JsonUtility's output for its own parsed form plus one final
        // newline, so it holds only fields that playerData has and is laid out as JsonUtility
        // writes them.
        Assert.Equal(JsonUtility.ToJson(JsonUtility.FromJson<playerData>(shipped)) + "\n", shipped);
        playerManager p = s.player;
        Assert.Equal(0, p.soul);
        // A new save starts at zero: five mines and five crystals, six wave slots and six star
        // slots, and no runes.
        Assert.Equal(new float[5], p.mines);
        Assert.Equal(new int[5], p.crystals);
        Assert.Equal(new int[6], p.maxWaves);
        Assert.Equal(new int[6], p.stars);
        Assert.Empty(p.ownedRunes);

        p.soul = 42; p.mines[1] = 3; p.crystals[4] = 2; p.maxWaves[1] = 17; p.stars[1] = 2;
        p.runeEnergy = 5; p.timeFlask = 1; p.enemyShards = 9;
        // Every saved field gets a non-zero value, so a field that is not written or not read back
        // shows up in the asserts after loading.
        p.receiveRune(new runeData(2000));
        p.savePlayerData();
        string written = File.ReadAllText(Path.Combine(Application.persistentDataPath, "playerData.json"));
        Assert.Equal(shipped, utils.ReadJsonData("playerData.json"));   // the shipped save (read-only in a build) stays
        // All those fields are reset in memory before loading, so the values asserted below can
        // only come from the written file.
        p.soul = 0; p.mines = new float[5]; p.crystals = new int[5]; p.maxWaves = new int[6]; p.stars = new int[6];
        p.runeEnergy = 0; p.timeFlask = 0; p.enemyShards = 0; p.ownedRunes = new List<runeData>();
        p.loadPlayerData();
        Assert.Equal(42, p.soul);
        Assert.Equal(new float[] { 0, 3, 0, 0, 0 }, p.mines);
        Assert.Equal(new[] { 0, 0, 0, 0, 2 }, p.crystals);
        Assert.Equal(17, p.maxWaves[1]);
        Assert.Equal(2, p.stars[1]);
        Assert.Equal(new float[] { 5, 1, 9 }, new[] { p.runeEnergy, p.timeFlask, p.enemyShards });
        Assert.Single(p.ownedRunes);
        // The written save holds one tech-tree entry for each node of the tree.
        Assert.Equal(s.techTree.allNodes.Count, JsonUtility.FromJson<playerData>(written).techtree.Length);
        p.savePlayerData();
        // Saving the loaded state again gives the same text, so a load followed by a save changes
        // nothing.
        Assert.Equal(written, File.ReadAllText(Path.Combine(Application.persistentDataPath, "playerData.json")));
    }
}
