/*
 * Checks single rules in a started scene, mostly without waves. The cases are how a burn power
 * takes another's stacks under each stack type, the kind level reached for each count of members,
 * rune levels by energy, a mine spoil turning into its crystal, and the packing of a sub-root's
 * descendants into one saved integer. The remaining cases are the workshop line's purchases and
 * reset, and the tutorial steps for buying and placing a runic.
 */
using UnityEngine;
using Xunit;

// the rules the jobs rest on, run in the built scene
public class RulesTests
{
    [Fact]
    public void PowersStackByTheirStackType()
    {
        Game.Start();
        // The stack type is set on the incoming power q, so the incoming power's type picks the
        // rule while p receives the stacks.
        power Stack(StackType type, int mine, int other)
        {
            power p = (power)ScriptableObject.CreateInstance("burn");
            power q = (power)ScriptableObject.CreateInstance("burn");
            p.stacks = mine;
            q.stacks = other;
            q.stacktype = type;
            p.stackPower(q);
            return p;
        }
        power stacked = Stack(StackType.stackable, 5, 3);
        Assert.Equal(8, stacked.stacks);
        // maxAcquiredStacks reads 5, not the summed 8.
        Assert.Equal(5, stacked.maxAcquiredStacks);
        // Under limited the receiver ends at 6 here; under unique it keeps its own 5.
        Assert.Equal(6, Stack(StackType.limited, 5, 3).stacks);
        Assert.Equal(5, Stack(StackType.unique, 5, 3).stacks);
        Assert.Equal(StackType.stackable, ((power)ScriptableObject.CreateInstance("poison")).stacktype);
    }

    [Fact]
    public void KindLevelFollowsItsThresholds()
    {
        Game.Start();
        abstractKind warrior = ScriptableObject.CreateInstance<Warrior>();
        int[] levels = new int[10];
        for (int count = 0; count < 10; count++)
        {
            // The level is computed before the count rises, so levels[n] is the level with n
            // members; it steps up at 3, 6 and 9.
            warrior.calculateKindLevel();
            levels[count] = warrior.kindLevel;
            warrior.incrementCount();
        }
        Assert.Equal(new[] { 0, 0, 0, 1, 1, 1, 2, 2, 2, 3 }, levels);
    }

    [Fact]
    public void RuneLevelGrowsWithEnergyByPowersOfTheBase()
    {
        Game.Start();
        runeData rune = new runeData(1000);
        Assert.Equal(1, rune.level);
        // A level-1 rune of base 1000 needs 10000 energy, and reaching exactly that amount gives
        // level 2, so the requirement is met at equality.
        Assert.Equal(10000, rune.getNextLevelReq());
        rune.setEnergy(rune.getNextLevelReq());
        Assert.Equal(2, rune.level);
    }

    [Fact]
    public void AMineSpoilVariesIntoItsCrystal()
    {
        Game.Start();
        // variation turns mine2 into crystal2, and receiving it adds one to crystals[1], the
        // second slot; a soul spoil varies into itself.
        spoilData crystal = new spoilData(spoilKind.mine2, 3, Color.white).variation();
        Assert.Equal(spoilKind.crystal2, crystal.spoilKind);
        playerManager player = Game.scene.playerObject.GetComponent<playerManager>();
        player.receiveSpoilContent(crystal);
        Assert.Equal(1, player.crystals[1]);
        Assert.Equal(spoilKind.soul, new spoilData(spoilKind.soul, 3, Color.white).variation().spoilKind);
    }
}

public class TechTreePackingTests
{
    [Fact]
    public void ASubRootNodePacksItsDescendantsLevelsByHundreds()
    {
        Game.Start();
        Game.Button("enableTechTree");
        techtreeManager tree = Game.scene.techTreeObject.GetComponent<techtreeManager>();
        // Takes the first sub-root with at least two descendants, so two packed levels can be told
        // apart.
        int index = tree.allNodes.FindIndex(n => n is subRootNode s && s.descendantNodes.Length >= 2);
        subRootNode sub = (subRootNode)tree.allNodes[index];
        int[] levels = new int[tree.allNodes.Count];
        // 201 = 1 + 2 × 100: the lowest hundred holds the first descendant's level 1 and the next
        // hundred the second's 2, and toIntArr packs them back into 201.
        levels[index] = 2 * 100 + 1;
        tree.setByIntArr(levels);
        Assert.Equal(1, sub.descendantNodes[0].getLevel());
        Assert.Equal(2, sub.descendantNodes[1].getLevel());
        Assert.Equal(201, tree.toIntArr()[index]);
    }
}

public class WorkshopTests
{
    [Fact]
    public void AWorkshopLineSellsItsNextLevelForCashUntilTheNextBattle()
    {
        SceneBuilder s = Game.Start();
        Game.Run("toggle toggleTutorialActivation off");
        Game.Button("onGameStart");
        Game.Key("w");
        Game.Button("Attack/upgrade");
        Game.Button("Attack/upgrade");
        Game.Button("Attack/upgrade");
        // Only two of the three presses are paid for: attack is at +20% (the line's second stat)
        // with 5 cash left.
        Assert.Equal(5, s.player.cash);
        Assert.Equal(1.2f, s.workshop.getUpgradedAttack());
        Assert.Contains("info: Attack +20%  $ 20", Game.Show());
        // onGameStart resets the line, so bought levels last only until the next battle.
        s.workshop.onGameStart();
        Assert.Equal(1f, s.workshop.getUpgradedAttack());
    }

    [Fact]
    public void ABoughtLevelChangesTheRunicsAtOnce()
    {
        SceneBuilder s = Game.Start();
        Game.Run("toggle toggleTutorialActivation off");
        Game.Button("onGameStart");
        Game.Run("drag spec:0,0 friendly:2,2");
        runic hunter = (runic)s.gm.friendlyGrids[2, 2].placedObject;
        Game.Key("w");
        Game.Button("Attack/upgrade");
        // The Hunter's attack is 11 and then 12, +10% and +20% of 10, right after each purchase
        // with no frame run in between; its health of 165 is 150 plus 10%.
        Assert.Equal(11, hunter.attack, 3);
        Game.Button("Attack/upgrade");
        Assert.Equal(12, hunter.attack, 3);
        Game.Button("Health/upgrade");
        Assert.Equal(165, hunter.getMaxHealth(), 3);
    }

    [Fact]
    public void TheTechTreesWorkshopNodeStartsItsLineAtItsLevel()
    {
        SceneBuilder s = Game.Start();
        s.player.soul = 100;
        s.player.mines[0] = 50;
        Game.Buy("origin", "WSattack");
        Game.Run("toggle toggleTutorialActivation off");
        Game.Button("onGameStart");
        Game.Key("w");
        // With WSattack bought, the battle begins with the attack line already at a level: the
        // shop line shows it, the bench Hunter already has attack 11, and the attack-speed line
        // stays at 0.
        Assert.Contains("info: Attack +10%  $ 10", Game.Show());
        Assert.Equal(11, ((runic)s.gm.specGrids[0, 0].placedObject).attack, 3);
        Assert.Equal(0, s.workshop.upgradeItems[1].level);
    }
}

public class TutorialTests
{
    [Fact]
    public void TheLightningElementalIsBoughtThenPlacedAtItsSteps()
    {
        SceneBuilder s = Game.Start();
        Game.Button("onGameStart");   // difficulty 0: the tutorial's battle
        s.player.setTutorialState(31 + gameManager.statusPrefix);
        Game.Key("d");                // its fixed shop, the Lightning Elemental first
        s.player.setTutorialState(46 + gameManager.statusPrefix);
        // At step 46, dragging the first shop item onto the bench moves the tutorial to 47; at
        // step 48, placing it on friendly 4,4 moves it to 49.
        Game.Run("drag shop:0 spec:5,0");
        Assert.Equal(47 + gameManager.statusPrefix, s.player.tutorialState);
        s.player.setTutorialState(48 + gameManager.statusPrefix);
        Game.Run("drag spec:5,0 friendly:4,4");
        Assert.Equal(49 + gameManager.statusPrefix, s.player.tutorialState);
    }
}
