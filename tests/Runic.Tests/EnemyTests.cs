/*
 * Drives enemies through battles built by Battle. The cases are the tutorial's scripted first wave
 * and its generated waves, an enemy's walk with slowing and knockback and its stops at the red
 * line and at a runic, an enslaved enemy rising as a puppet, and the cash, score, spoils and souls
 * paid for kills and for clearing a wave. Waves start either when a tutorial state is set or when
 * waves.waveStart is called directly. Time passes only through Game.Wait, so each position and
 * health check follows a known wait.
 */
using System;
using System.Collections;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    // a battle; difficulty 0 is the tutorial's, whose waves are started by its steps only
    static gameManager Battle(int difficulty)
    {
        Game.Start();
        // Difficulty 0 is where a new start begins, and the button is pressed at most once, so any
        // positive value gives difficulty 1.
        if (difficulty > 0) Game.Button("shiftDifficulty(1)");
        Game.Button("onGameStart");
        return Game.scene.gm;
    }

    static void WaitUntil(Func<bool> done, float seconds)
    {
        // Polls done every 0.05 s of game time and gives up after the given seconds without
        // failing; the assert that follows is what fails on a timeout.
        for (float t = 0; t < seconds && !done(); t += 0.05f) Game.Wait(0.05f);
    }

    [Fact]
    public void TheTutorialsFirstWaveSpawnsOnTheRowsOfItsSpec()
    {
        gameManager gm = Battle(0);
        // Setting the tutorial state starts that step's wave, and 5.1 s is long enough here for
        // both enemies to spawn.
        Game.scene.player.setTutorialState(9 + gameManager.statusPrefix);
        Game.Wait(5.1f);
        Assert.Equal(2, gm.enemiesList.Count);
        int[] rows = { 2, 3 };
        for (int i = 0; i < 2; i++)
        {
            Enemy e = (Enemy)gm.enemiesList[i];
            Assert.Equal(0, e.type);
            // Each enemy's height matches row 2 or row 3 of the first friendly column to three
            // decimals, which places it on that row.
            Assert.Equal(gm.friendlyGrids[0, rows[i]].transform.position.y, e.transform.position.y, 3);
        }
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void TheTutorialsGeneratedWavesMoveItOnAndOnceItIsDoneTheWavesFollowOnTheirOwn()
    {
        gameManager gm = Battle(0);
        playerManager p = Game.scene.player;
        // Kills every enemy and returns false, so WaitUntil keeps going until its other condition
        // holds; the list is copied first because a killed enemy is removed from enemiesList while
        // the loop runs.
        Func<bool> killAll = () => { foreach (Enemy e in new ArrayList(gm.enemiesList)) e.takeDamage(e.health, null); return false; };
        p.setTutorialState(64 + gameManager.statusPrefix);
        WaitUntil(() => killAll() || p.tutorialState != 64 + gameManager.statusPrefix, 30);
        // Clearing the wave of step 64 moves the tutorial to 65 and the wave counter to 2.
        Assert.Equal(65 + gameManager.statusPrefix, p.tutorialState);
        Assert.Equal(2, waveManager.waveNumber);
        p.setTutorialState(69 + gameManager.statusPrefix);   // the last step
        WaitUntil(() => killAll() || p.doneTutorial, 30);
        // After the last step the tutorial is marked done and its state becomes 1000.
        Assert.Equal(1000, p.tutorialState);
        WaitUntil(() => gm.enemiesList.Count > 0, 10);       // and the next wave walks in without a step
        Assert.NotEmpty(gm.enemiesList);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void AnEnemyWalksIsSlowedAndPushedHitsTheFrontThenARunicAndEndsTheBattleWhenThrough()
    {
        gameManager gm = Battle(0);
        Game.Run("drag spec:0,0 friendly:2,2");
        runic r = (runic)gm.friendlyGrids[2, 2].placedObject;
        // A single enemy on row 2, in line with the Hunter placed at column 2.
        Game.scene.waves.waveStart(new waveSpecifier(10, 1000, new[] { 4 }, new[] { 0 }, new[] { 2 }));
        Game.Wait(0.1f);
        Enemy e = (Enemy)gm.enemiesList[0];

        float x = e.transform.position.x;
        Game.Wait(1);
        float walked = x - e.transform.position.x;
        Assert.InRange(walked, 2f, 2.2f);   // a troll's 0.6 cells a second at pace 10, cells of 3.5
        power freeze = ScriptableObject.CreateInstance("freeze") as power;
        freeze.stacks = 50;
        // Fifty freeze stacks halve the enemy's speed, within five percent either way.
        e.applyPower(freeze);
        x = e.transform.position.x;
        Game.Wait(1);
        Assert.InRange(x - e.transform.position.x, walked * 0.45f, walked * 0.55f);
        freeze.removePower();
        x = e.transform.position.x;
        // The knockback moves the enemy back 1.75 to the right at once, before any frame runs.
        e.applyKnockBack(5, false);
        Assert.Equal(x + 1.75f, e.transform.position.x, 3);

        // A high defence keeps the red line effective for a while, so the enemy's stop in front of
        // it can be observed.
        gm.theRedLine.rechargeDefence(1000);
        // The stop point is one cell (3.5) to the right of column 4, the friendly column nearest
        // the enemies.
        float frontX = gm.friendlyGrids[4, 2].transform.position.x + 3.5f;
        WaitUntil(() => gm.theRedLine.defence < 1000, 10);
        Assert.Equal(frontX, e.transform.position.x, 2);
        WaitUntil(() => !gm.theRedLine.getEffectivity(), 5);
        // The enemy holds that point until the red line stops being effective.
        Assert.Equal(frontX, e.transform.position.x, 2);

        WaitUntil(() => r.currentHealth < r.health, 10);
        // The enemy then stops one cell to the right of the Hunter it attacks.
        Assert.Equal(gm.friendlyGrids[2, 2].transform.position.x + 3.5f, e.transform.position.x, 2);
        // Once the Hunter is dead the enemy passes through, and that ends the battle.
        WaitUntil(() => !gameManager.inBattle, 20);
        Assert.True(r.isdead);
        Assert.False(gameManager.inBattle);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void AnEnslavedEnemyRisesAsAPuppetThatTheOthersTurnOn()
    {
        gameManager gm = Battle(0);
        Game.scene.waves.waveStart(new waveSpecifier(10, 100, new[] { 1, 0 }, new[] { 0, 0 }, new[] { 2, 2 }));
        Game.Wait(0.1f);
        Enemy orc = (Enemy)gm.enemiesList[0], goblin = (Enemy)gm.enemiesList[1];
        power enslave = ScriptableObject.CreateInstance("enslave") as power;
        enslave.stacks = 100;
        orc.applyPower(enslave);
        // One hundred enslave stacks followed by the kill make the orc rise as a puppet with the
        // orc's attack.
        orc.takeDamage(orc.health, null);
        Game.Wait(0.1f);
        puppet risen = (puppet)gm.puppetsList[0];
        Assert.Equal(orc.attack, risen.attack);
        // Waiting until the puppet has lost more than 1% of its health shows it is being hit; by
        // then the goblin is taunted by it and hurt.
        WaitUntil(() => risen.currentHealth < risen.health - risen.health / 100, 5);
        Assert.Equal(risen, goblin.tauntedBy);
        Assert.True(goblin.currentHealth < goblin.health);
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void KillingPaysCashAndScoreAndCanDropASpoilAndClearingTheWaveEndsIt()
    {
        gameManager gm = Battle(1);
        playerManager p = Game.scene.player;
        // A drop rate of 100 makes the first kill drop a spoil.
        p.spoilsDropRate = 100;
        p.ownedRunePage.allRuneBuff.buffs[13] = 5;   // the rune page pays 5 cash and 7 souls a wave
        p.ownedRunePage.allRuneBuff.buffs[14] = 7;
        WaitUntil(() => gm.enemiesList.Count > 0, 10);
        Enemy first = (Enemy)gm.enemiesList[0];
        float cash = p.cash;
        // These two hits, the second with its third argument true, kill the enemy; the kill pays 1
        // cash and 1 score and removes the enemy from enemiesList.
        first.takeDamage(first.health / 2, null);
        first.takeDamage(50, null, true);
        Assert.Equal(cash + 1, p.cash);
        Assert.Equal(1, p.score);
        Assert.Equal(1, p.numSpoils);
        Assert.DoesNotContain(first, gm.enemiesList.ToArray());

        // Each second, for at most 20 s, kills whatever is alive until the wave counter leaves 1;
        // cash is read after the kills and before the wait, so the +5 below is the wave-end
        // payment alone.
        for (int s = 0; s < 20 && waveManager.waveNumber == 1; s++)
        {
            foreach (Enemy e in new ArrayList(gm.enemiesList)) e.takeDamage(e.health, null);
            cash = p.cash;
            Game.Wait(1);
        }
        Assert.Equal(2, waveManager.waveNumber);
        Assert.Equal(cash + 5, p.cash);
        Assert.Equal(7, p.soul);
        // Clearing the wave also saved the game: the 7 souls are in playerData.json in the test's
        // home.
        string save = System.IO.File.ReadAllText(System.IO.Path.Combine(Game.home, "playerData.json"));
        Assert.Equal(7, JsonUtility.FromJson<playerData>(save).souls);
        Assert.Empty(Engine.exceptions);
    }
}
