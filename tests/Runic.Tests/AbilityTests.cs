/*
 * Drives the headless game through the Game helper and checks each ability by its effect on the
 * scene. Battle builds a board and a wave. Ability and Enemies look up what Battle built. Cast
 * steps the game until an ability fires and returns what a probe saw just before and just after
 * that frame. Every test ends by asserting that Engine.exceptions is empty, so an exception
 * recorded there fails the test even when its other checks pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// the kinds' abilities in battle: runics bought from the shop onto the board grant them, and they act on the
// enemies of a slow, strong wave (the battle's own waves are stopped so that only these walk in)
public class AbilityTests
{
    /// <summary>
    /// Shop slot i is dragged to friendly cell 0,i, so runic i of the argument list lands in row 0,
    /// column i. The wave is started by hand after gameEnd, and the 0.1 s wait runs a few frames
    /// before the caller looks.
    /// </summary>
    static gameManager Battle(params string[] runics)
    {
        Game.Start();
        Game.Button("shiftDifficulty(1)");
        Game.Button("onGameStart");
        gameManager gm = Game.scene.gm;
        Game.scene.waves.gameEnd();
        gm.giveCash(20);
        gm.refreshShop(false, runics.Select(id => Game.scene.atlas.getRunicDataByID(id)).ToList());
        for (int i = 0; i < runics.Length; i++) Game.Run("drag shop:" + i + " friendly:0," + i);
        Game.scene.waves.waveStart(new waveSpecifier(2, 1000, new[] { 4, 4 }, new[] { 0, 0 }, new[] { 3, 4 }));
        Game.Wait(0.1f);
        return gm;
    }

    static abstractAbility Ability(string id)
    {
        // First throws when the player owns no ability with that ID, so a missing ability fails
        // the test here.
        return Game.scene.player.ownedAbilities.First(a => a.abilityID == id);
    }

    static List<Enemy> Enemies()
    {
        // Cast<Enemy> throws if the list holds anything that is not an Enemy.
        return Game.scene.gm.enemiesList.Cast<Enemy>().ToList();
    }

    // frames until the ability casts (its cooldown starts again): what look() saw just before and just after
    static T[] Cast<T>(abstractAbility a, Func<T> look)
    {
        // This allows at most 1000 frames of 0.05 s, which gives an ability 50 s of game time to
        // fire. The cooldown counts down, so a rise between two samples means it restarted, and
        // that is taken as the cast.
        for (int i = 0; i < 1000; i++)
        {
            float cooldown = a.currentCooldown;
            T before = look();
            Game.Wait(0.05f);
            if (a.currentCooldown > cooldown) return new[] { before, look() };
        }
        throw new Exception(a.abilityID + " never cast");
    }

    [Fact]
    public void TwoOceanRunicsGiveTidalCallWhoseCastPushesTheEnemiesBackAndWhoseIconCountsDown()
    {
        gameManager gm = Battle("TidalCaller", "Serpant");
        abstractAbility tidal = Ability("Tidal Call");
        Assert.Equal(1, tidal.skillLevel);
        Game.Key("a");
        Assert.Contains("20 S", Game.Show());
        Game.Wait(5);
        Assert.InRange(tidal.currentCooldown, 14, 15);   // one a second of battle
        Assert.Contains("ability1: Tidal Call " + tidal.currentCooldown + " S", Game.Show());   // its icon counts down

        // The probe flattens each enemy to its x and its health, so with two enemies seen[k] is
        // x0, h0, x1, h1, and the loop below steps by two. Each enemy is pushed 1.379 (1.4 less
        // 0.021) and loses 30 health.
        float[][] seen = Cast(tidal, () => Enemies().SelectMany(e => new[] { e.transform.position.x, e.currentHealth }).ToArray());
        Assert.Equal(4, seen[1].Length);
        for (int i = 0; i < 4; i += 2)
        {
            Assert.Equal(seen[0][i] + 1.4f - 0.42f * 0.05f, seen[1][i], 2);   // 0.4 cells of 3.5 back, less a frame's walk
            Assert.Equal(seen[0][i + 1] - 30, seen[1][i + 1]);
        }
        Assert.Contains("ability1: Tidal Call 20 S", Game.Show());   // and starts again after the cast

        // Serpant sat at friendly:0,1. Moving it to a spec cell leaves one Ocean runic on the
        // board, so the ability drops to level 0 and its cooldown stops.
        Game.Run("drag friendly:0,1 spec:2,0");
        Assert.Equal(0, tidal.skillLevel);
        float left = tidal.currentCooldown;
        Game.Wait(3);
        Assert.Equal(left, tidal.currentCooldown);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void TheTutorialsStepThatWaitsForTidalCallMovesOnWhenItCasts()
    {
        Game.Start();
        Game.Button("onGameStart");   // difficulty 0: the tutorial's battle
        playerManager p = Game.scene.player;
        p.setTutorialState(62 + gameManager.statusPrefix);
        abstractAbility tidal = Ability("Tidal Call");
        tidal.setAbilityData(new AbilityBonusData("Tidal Call", 1, 0, 1, 0));   // as two Ocean runics give it
        tidal.onGainedAbility();
        // 19.5 s is short of the 20 s cooldown and 20.5 s is past it. The state therefore moves to
        // 63 on the first cast, and the later 20 s show it does not move again.
        Game.Wait(19.5f);
        Assert.Equal(62 + gameManager.statusPrefix, p.tutorialState);
        Game.Wait(1);
        Assert.Equal(63 + gameManager.statusPrefix, p.tutorialState);
        Game.Wait(20);
        Assert.Equal(63 + gameManager.statusPrefix, p.tutorialState);   // only that step waits for it
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void GoldenFingerOfThreeHumansRaisesTheCashOfAWavesEnd()
    {
        gameManager gm = Battle("Footman");
        // The Footman from Battle is at friendly:0,0. These two drags add runics at 1,0 and 1,1,
        // making the three Humans the test name counts.
        Game.Run("drag spec:0,0 friendly:1,0");
        Game.Run("drag spec:1,0 friendly:1,1");
        Assert.Equal(1, Ability("Golden Finger").skillLevel);
        playerManager p = Game.scene.player;
        p.ownedRunePage.allRuneBuff.buffs[13] = 10;   // the rune page pays 10 cash a wave
        // Killing every enemy ends the wave. With Golden Finger the rune page's 10 cash arrives as
        // 12, compared to three places.
        foreach (Enemy e in Enemies()) e.takeDamage(100, null, true);
        float cash = p.cash;
        Game.Wait(0.1f);
        Assert.Equal(2, waveManager.waveNumber);
        Assert.Equal(cash + 12, p.cash, 3);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void GoldenBoardShinesAndRaisesRewardsUntilItsTimeIsUp()
    {
        gameManager gm = Battle("Serpant", "Drake");
        goldenBoard board = (goldenBoard)Ability("Golden Board");
        // Reading material makes the renderer's own copy now. m is then the object that later
        // material reads return, so colour changes made through it are seen here.
        Material m = Game.scene.backGroundObject.GetComponent<Renderer>().material;
        // The cast raises the multiplied reward for 10 from 10 to 15.
        float[] reward = Cast(board, () => gm.getRewardMultiplier(10, true));
        Assert.Equal(new[] { 10f, 15f }, reward);
        Assert.Equal(Color.yellow, m.color);
        // The board still shines 9.8 s after the cast frame and is off by 10.1 s.
        Game.Wait(9.8f);
        Assert.True(board.activated);
        Game.Wait(0.3f);
        Assert.False(board.activated);
        Assert.Equal(Color.black, m.color);
        Assert.Equal(10, gm.getRewardMultiplier(10, true));
        Assert.Empty(Engine.exceptions);
    }

    [Theory]
    [InlineData("Battle Front", "Tinker", "Engineer", "Watchtower")]
    [InlineData("Flashing Orb", "Wolf", "Spider")]
    [InlineData("Spacial Curse", "Imp", "Shade")]
    public void EachActiveAbilityCastsWithItsEffect(string id, params string[] runics)
    {
        gameManager gm = Battle(runics);
        abstractAbility a = Ability(id);
        Assert.Equal(1, a.skillLevel);
        // The probe gives the red line's defence, then the health and power count of each enemy.
        // With two enemies, change is def, h0, p0, h1, p1.
        float[][] seen = Cast(a, () => new[] { gm.theRedLine.defence }
            .Concat(Enemies().SelectMany(e => new[] { e.currentHealth, e.powers.Count })).ToArray());
        float[] change = seen[1].Zip(seen[0], (x, y) => x - y).ToArray();
        if (id == "Battle Front") Assert.Equal(new[] { 50f, 0, 0, 0, 0 }, change);
        // The two health changes sum to -40 and multiply to 0. So one enemy lost 40 and the other
        // nothing, whichever one the orb hit.
        if (id == "Flashing Orb") Assert.Equal(new[] { -40f, 0 }, new[] { change[1] + change[3], change[1] * change[3] });   // one orb
        if (id == "Spacial Curse")
        {
            Assert.Equal(new[] { 0f, 0, 1, 0, 1 }, change);
            Assert.All(Enemies(), e => Assert.Equal(3, ((power)e.powers[0]).stacks));
        }
        Assert.Empty(Engine.exceptions);
    }
}
