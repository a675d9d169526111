/*
 * Checks the host's view of the game through Game's commands. The cases are the menu text printed
 * by Show, a second start that resumes from the first start's save, the tech tree's node lines and
 * links, a camera zoom that changes what a screen point hits, and the error lines that commands
 * print. Each test reads its results either from the printed screen or from the built scene's
 * objects.
 */
using UnityEngine;
using Xunit;

public class HostTests
{
    [Fact]
    public void TheMenuShowsDifficultySoulsMinesAndStars()
    {
        Game.Start();
        string screen = Game.Show();
        Assert.Empty(Engine.exceptions);
        Assert.Contains("difficultyText: Difficulty 0", screen);   // a new player starts on the tutorial's difficulty
        Assert.Contains("soulText: Souls 0", screen);
        Assert.Contains("minesText: Mines 0/0/0/0/0", screen);
        Assert.Contains("starPanel: stars 0/3", screen);
        Assert.DoesNotContain("-- board", screen);
    }

    [Fact]
    public void ASecondStartGoesOnFromTheSaveTheFirstWrote()
    {
        Game.Start();
        Game.scene.player.soul = 100;
        Game.scene.player.mines[0] = 50;
        // Buying origin costs 60 souls and 20 of the first mine here: 100 - 60 = 40 and 50 - 20 =
        // 30 come back after the restart, along with the node at level 1.
        Game.Buy("origin");   // buys the node and saves
        Game.Start(Game.home);
        Assert.Equal(1, Game.scene.nodes["origin"].level);
        Assert.Equal(40, Game.scene.player.soul);
        Assert.Equal(30, Game.scene.player.mines[0]);
    }

    [Fact]
    public void TheTechTreeShowsItsNodesAndBuyingOneOpensTheNextOnes()
    {
        Game.Start();
        Game.scene.player.soul = 100;
        Game.scene.player.mines[0] = 50;
        Game.Button("enableTechTree");
        Assert.Contains("origin 0/5 open | WSattack 0/500 locked", Game.Show());
        Game.Run("mouse origin");
        Game.Run("press");
        Game.Run("release");
        Game.Button("upgradeSelectedNode");
        string screen = Game.Show();
        Assert.Contains("WSattack 0/500 open", screen);
        Assert.Contains("Assassin1 0/10 open", screen);   // the kinds' sub-roots hang on origin
        // Follows the first predecessor for at most ten steps, so a node more than ten links below
        // root, or one on a loop, fails the check.
        foreach (abstractNode n in Game.scene.techTree.allNodes)   // every node leads back to the root
        {
            abstractNode p = n;
            for (int i = 0; i < 10 && p.prevNodes.Length > 0; i++) p = p.prevNodes[0];
            Assert.Same(Game.scene.nodes["root"], p);
        }
    }

    [Fact]
    public void TurningTheWheelChangesWhatAScreenPointShowsOnTheBoard()
    {
        Game.Start();
        Game.Run("toggle toggleTutorialActivation off");
        Game.Button("onGameStart");
        Game.Run("drag spec:0,0 friendly:0,0");   // the Hunter
        Game.Run("drag spec:1,0 friendly:1,0");   // the Vanguard
        Game.Run("mouse friendly:0,0");
        Game.Run("scroll 6");                     // fieldOfView 68: the same screen point is over the Vanguard
        Game.Run("press 1");                      // a right click selects what is under it
        Game.Run("release 1");
        Assert.Contains("runicName: Vanguard", Game.Show());
        Game.Run("scroll -6");                    // back at 80: over the Hunter again
        Game.Run("press 1");
        Game.Run("release 1");
        Assert.Contains("runicName: Hunter", Game.Show());
        // Each wheel step moves fieldOfView by 2 (80 down to 68 over 6 steps), and fifty steps
        // either way stop at 30 and at 90.
        Game.Run("scroll 50");
        Assert.Equal(30, Game.scene.camera.fieldOfView);
        Game.Run("scroll -50");
        Assert.Equal(90, Game.scene.camera.fieldOfView);
    }

    [Fact]
    public void CommandsReportWhatTheyCannotDo()
    {
        Game.Start();
        Assert.StartsWith("? no button", Game.Run("button noSuchButton"));
        Assert.StartsWith("? no friendly:0,0", Game.Run("mouse friendly:0,0"));
        Assert.StartsWith("? unknown command", Game.Run("jump"));
        // A # and everything after it are ignored, and a command that succeeds prints nothing; the
        // difficulty goes from 0 to 1.
        Assert.Equal("", Game.Run("button shiftDifficulty(1)   # a comment ends the line, as in the README"));
        Assert.Equal(1, Game.scene.gm.difficulty);
        Game.Run("button quitGame");
        // quitGame only raises the engine's quit flag.
        Assert.True(Engine.quitRequested);
    }
}
