/*
 * Follows runics through battles built by Battle, using single low-pace enemies from Spawn as
 * targets. It covers shooting and filling mana to cast RapidShot, merging three equal Hunters,
 * crafting a runic into equipment, and death and revival at a wave's end. It also covers the
 * damage chain through powers, runes, armor and absorb, skill levels, XP and stuns, and BenchTests
 * adds that a runic on the bench does not use its skill. Board, bench and special slots are
 * reached with drag commands, time passes only through Game.Wait, and WaitUntil polls in 0.05 s
 * steps.
 */
using System;
using UnityEngine;
using Xunit;

public class RunicTests
{
    // a battle with the two starting runics on the bench (Hunter at spec:0,0, Vanguard at spec:1,0); difficulty 0
    // is the tutorial's, whose waves start only when asked
    static gameManager Battle(int difficulty)
    {
        Game.Start();
        if (difficulty > 0) Game.Button("shiftDifficulty(1)");
        Game.Button("onGameStart");
        Game.Wait(0.1f);
        return Game.scene.gm;
    }

    /// <summary>
    /// Gives null for an empty cell and throws if the cell holds something that is not a runic.
    /// </summary>
    static runic At(baseGrid g) { return (runic)g.placedObject; }

    static void WaitUntil(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += 0.05f) Game.Wait(0.05f);
    }

    // one slow enemy of type 0 on row 2 with strength percent of its health and attack
    static Enemy Spawn(gameManager gm, float strength)
    {
        Game.scene.waves.waveStart(new waveSpecifier(2, strength, new[] { 0 }, new[] { 0 }, new[] { 2 }));
        // The 0.05 s wait lets the enemy spawn before enemiesList[0] is read.
        Game.Wait(0.05f);
        return (Enemy)gm.enemiesList[0];
    }

    [Fact]
    public void ARunicOnTheBoardShootsTheEnemyFillsItsManaAndCastsItsSkill()
    {
        gameManager gm = Battle(0);
        Game.Run("drag spec:0,0 friendly:4,2");
        runic hunter = At(gm.friendlyGrids[4, 2]);
        Assert.Equal("Hunter", hunter.runicID);
        Enemy e = Spawn(gm, 1000);

        WaitUntil(() => e.currentHealth < e.health, 3);
        // The first hit takes exactly the Hunter's attack.
        Assert.Equal(e.health - hunter.attack, e.currentHealth, 3);
        // Mana at 10 short of full, then at 0, marks the shot that fills the bar and then the cast
        // that empties it.
        WaitUntil(() => hunter.currentMana == hunter.maxMana - 10, 10);
        WaitUntil(() => hunter.currentMana == 0, 2);
        // the shot that filled the bar and RapidShot's four-fold one
        Assert.Contains(Engine.sceneObjects, g => g.GetComponent<bullet>() != null && g.GetComponent<bullet>().damage == 4 * hunter.attack);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void RapidShotHitsItsEnemyOnceForFourTimesTheAttack()
    {
        gameManager gm = Battle(0);
        Game.Run("drag spec:0,0 friendly:4,2");
        runic hunter = At(gm.friendlyGrids[4, 2]);
        Enemy e = Spawn(gm, 1000);
        float lost = 0;
        // Steps one engine frame at a time, for at most 900 frames, and stops at the frame that
        // lost four times the attack; each frame must lose nothing, one attack or four attacks, so
        // the skill's hit lands as one hit and is never split or doubled.
        for (int i = 0; i < 15 * 60 && lost < 4 * hunter.attack; i++)   // frame by frame, until the skill's hit
        {
            float before = e.currentHealth;
            Game.Wait(Engine.step);
            lost = before - e.currentHealth;
            Assert.True(lost == 0 || lost == hunter.attack || lost == 4 * hunter.attack, "a frame took " + lost);
        }
        Assert.Equal(4 * hunter.attack, lost);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void BuyingAThirdEqualRunicMergesThemIntoStarTwoWithTheirXP()
    {
        gameManager gm = Battle(1);
        playerManager p = Game.scene.player;
        p.getCash(100);
        runicData hunterData = Game.scene.atlas.getRunicDataByID("Hunter");
        // The shop is refilled with only the Hunter, so each purchase is a Hunter, and 100 cash
        // pays for both.
        gm.refreshShop(true, new System.Collections.Generic.List<runicData> { hunterData });
        Game.Wait(0.1f);
        Game.Run("drag shop:0 spec:2,0");
        // The starting Hunter and the first bought one get 30 and 40 XP.
        At(gm.specGrids[0, 0]).currentXP = 30;
        At(gm.specGrids[2, 0]).currentXP = 40;
        float attack = At(gm.specGrids[0, 0]).attack;

        gm.refreshShop(true, new System.Collections.Generic.List<runicData> { hunterData });
        Game.Wait(0.1f);
        // The third Hunter, dropped on 3,0, merges all three there: star 2, XP 30 + 40 = 70 and
        // twice the attack, with both other cells emptied.
        Game.Run("drag shop:0 spec:3,0");
        runic merged = At(gm.specGrids[3, 0]);
        Assert.Equal(2, merged.star);
        Assert.Equal(70, merged.currentXP);
        Assert.Equal(2 * attack, merged.attack);
        Assert.Null(gm.specGrids[0, 0].placedObject);
        Assert.Null(gm.specGrids[2, 0].placedObject);
        Assert.Equal(2, p.ownedRunics.Count);   // the merged Hunter and the Vanguard
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void ARunicCraftedIntoEquipmentIsEquippedByAnother()
    {
        gameManager gm = Battle(0);
        playerManager p = Game.scene.player;
        Game.Run("drag spec:0,0 friendly:4,2");
        // The Vanguard on special slot 3 and the c key craft it into equipment: the Vanguard
        // leaves ownedRunics and its slot, and the equipment appears on special slot 6, from where
        // it is dragged onto the Hunter.
        Game.Run("drag spec:1,0 special:3");
        Game.Key("c");
        Game.Wait(0.1f);
        Assert.Single(p.ownedRunics);
        Assert.Null(gm.specialGrids[3].placedObject);

        Game.Run("drag special:6 friendly:4,2");
        runic hunter = At(gm.friendlyGrids[4, 2]);
        abstractEquipment e = hunter.equipped1;
        Assert.NotNull(e);
        Assert.Equal("Vanguard", e.equipmentID);
        Assert.True(e.fromRunic);
        // The equipment carries the Vanguard's Smash with 60 mana, and the skill is owned by the
        // Hunter that wears it.
        Assert.Equal(60, e.maxMana);
        Assert.Equal("Smash", e.appliedSkill.skillID);
        Assert.Same(hunter, e.appliedSkill.Owner);
        Game.Run("drag friendly:4,2 friendly:3,2");   // and it moves on with its equipment
        Assert.Same(hunter, At(gm.friendlyGrids[3, 2]));
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void AKilledRunicStopsAttackingAndRevivesAtTheEndOfTheWave()
    {
        gameManager gm = Battle(0);
        Game.Run("drag spec:0,0 friendly:4,2");
        runic hunter = At(gm.friendlyGrids[4, 2]);
        Enemy e = Spawn(gm, 1000);
        WaitUntil(() => e.currentHealth < e.health, 3);

        // A hit of 10000 kills the Hunter, and getValidity turns false.
        hunter.takeDamage(10000);
        Assert.True(hunter.isdead);
        Assert.False(hunter.getValidity());
        // The 2 s wait lets shots already in the air land; the 3 s after it must leave the enemy's
        // health unchanged.
        Game.Wait(2);
        float health = e.currentHealth;
        Game.Wait(3);
        Assert.Equal(health, e.currentHealth);

        // Killing the only enemy ends the wave, which revives the Hunter at full health.
        e.takeDamage(e.health, null);
        Game.Wait(0.1f);
        Assert.False(hunter.isdead);
        Assert.Equal(hunter.health, hunter.currentHealth);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void DamageGoesThroughPowersRunesAndArmorAndHealingStopsAtTheMaximum()
    {
        gameManager gm = Battle(0);
        Game.Run("drag spec:0,0 friendly:4,2");
        runic hunter = At(gm.friendlyGrids[4, 2]);
        power armor = ScriptableObject.CreateInstance("armor") as power;
        armor.stacks = 5;
        hunter.applyPower(armor);
        Game.scene.player.ownedRunePage.allRuneBuff.buffs[8] = 50;   // runes: half the damage

        // The armor power and the halving rune bring the 45 down to 20, which armor then scales by
        // 100 / (100 + armor); a heal of 1000 stops at the maximum.
        hunter.loseHealth(45, null);
        Assert.Equal(hunter.health - 20 * 100 / (100 + hunter.armor), hunter.currentHealth, 3);
        hunter.heal(1000);
        Assert.Equal(hunter.health, hunter.currentHealth);
    }

    [Fact]
    public void AnAbsorbStackCapsOneLargeHitAndTheSkillsLessenTheDamageByTheirLevel()
    {
        gameManager gm = Battle(1);
        Game.Run("drag spec:0,0 friendly:4,2");
        runic hunter = At(gm.friendlyGrids[4, 2]);
        power absorb = ScriptableObject.CreateInstance<absorb>();   // Astral Body's, one stack
        hunter.applyPower(absorb);
        hunter.loseHealth(100, null);          // capped at a tenth of the health
        hunter.loseHealth(100, null);          // the stack is spent
        // The expected loss is the capped first hit plus the full second hit, both scaled by
        // armor; with a health of 150 that is 15 + 100 = 115 before armor.
        Assert.Equal(hunter.health - (hunter.health / 10 + 100) * 100 / (100 + hunter.armor), hunter.currentHealth, 3);

        Game.scene.player.getCash(100);
        gm.refreshShop(true, new System.Collections.Generic.List<runicData> { Game.scene.atlas.getRunicDataByID("Tortoise") });
        Game.Wait(0.1f);
        Game.Run("drag shop:0 spec:2,0");
        runic tortoise = At(gm.specGrids[2, 0]);
        tortoise.inherentSkill.setLevel(2);   // Shell: below half health 60 % less damage at level 2
        tortoise.currentHealth = tortoise.health / 4;
        // At a quarter of its health the Tortoise is below half, so Shell turns 100 damage into
        // 40.
        Assert.Equal(40, tortoise.inherentSkill.calculateDamageTaken(100), 3);
    }

    [Fact]
    public void ASkillsLevelScalesItsBonusFromItsBaseHoweverOftenItIsSet()
    {
        Game.Start();
        skill befall = UnityEngine.Object.Instantiate(Resources.Load<skill>("skillsPrefab/Befall"));   // Star Sniper's: +1 bounce a level
        befall.skillID = "Befall";
        befall.setLevel(2);
        befall.setLevel(3);                    // a merge, or a stacked equipment
        // After setLevel(2) then setLevel(3) the bonus at index 3 is 3, because each call works
        // from the skill's base; the two calls do not add up to 5.
        Assert.Equal(3, befall.getAttackGranteeBonus()[3]);
    }

    [Fact]
    public void DamageAndTakeDownsGiveXPThatRaisesTheLevelAndTheStats()
    {
        gameManager gm = Battle(0);
        Game.Run("drag spec:0,0 friendly:4,2");
        runic hunter = At(gm.friendlyGrids[4, 2]);
        float attack = hunter.attack;
        Enemy e = Spawn(gm, 1000);

        // The Hunter's kill of a strength-1000 enemy gives 1000 / 10 + 10 = 110 XP, which lifts it
        // to level 2, with a bar from 100 to 300 and 10% more attack.
        e.takeDamage(e.health, hunter);
        Assert.Equal(1000 / 10 + 10, hunter.currentXP);
        Assert.Equal(2, hunter.level);
        Assert.Equal(100, hunter.baseXP);
        Assert.Equal(300, hunter.requiredXP);
        Assert.Equal(attack * 1.1f, hunter.attack, 3);
    }

    [Fact]
    public void StunsStackAndHoldTheRunicsFireUntilTheyWearOff()
    {
        gameManager gm = Battle(0);
        Game.Run("drag spec:0,0 friendly:4,2");
        runic hunter = At(gm.friendlyGrids[4, 2]);
        for (int i = 0; i < 2; i++)
        {
            power stun = ScriptableObject.CreateInstance("stun") as power;
            stun.stacks = 1;
            hunter.applyPower(stun);
        }
        // Two stun powers of one stack each merge into a single Stun with two stacks.
        Assert.Equal(2, hunter.findPowerByStr("Stun").stacks);
        Enemy e = Spawn(gm, 1000);

        // For 2.5 s the stunned Hunter does not hurt the enemy; once the stuns wear off its powers
        // list is empty and it fires again.
        Game.Wait(2.5f);
        Assert.Equal(e.health, e.currentHealth);
        WaitUntil(() => e.currentHealth < e.health, 5);
        Assert.Empty(hunter.powers);
        Assert.True(e.currentHealth < e.health);
    }
}

public class BenchTests
{
    [Fact]
    public void ARunicOnTheBenchNeitherCastsNorTicksItsSkillOnlyOnTheBoard()
    {
        Game.Start();
        Game.Run("toggle toggleTutorialActivation off");
        Game.Button("onGameStart");
        gameManager gm = Game.scene.gm;
        playerManager p = Game.scene.player;
        p.getCash(100);
        gm.refreshShop(true, new System.Collections.Generic.List<runicData> { Game.scene.atlas.getRunicDataByID("Acolyte") });
        Game.Wait(0.1f);
        Game.Run("drag shop:0 spec:2,0");   // Blessing heals every runic each second
        Game.Run("drag spec:0,0 friendly:4,2");
        runic hunter = (runic)gm.friendlyGrids[4, 2].placedObject;
        runic acolyte = (runic)gm.specGrids[2, 0].placedObject;
        hunter.loseHealth(50, null);
        // The Acolyte's mana is filled, yet after 2 s on the bench it reads 0 and the hurt Hunter
        // has not been healed.
        acolyte.regenMana(1000);
        float hurt = hunter.currentHealth;
        Game.Wait(2);
        Assert.Equal(hurt, hunter.currentHealth);
        Assert.Equal(0, acolyte.currentMana);
        // Once the Acolyte is moved onto the board at 3,2, its skill heals the Hunter within 2 s.
        Game.Run("drag spec:2,0 friendly:3,2");
        Game.Wait(2);
        Assert.True(hunter.currentHealth > hurt);
    }
}
