using System;
using System.IO;

// The tiny fixture of the tests: the scene built by the host's SceneBuilder in a fresh temporary home,
// Random seeded, and the host's own commands to step frames and give input (see host/Commands.cs).
public static class Game
{
    public static SceneBuilder scene;
    public static Commands commands;
    public static string home;

    // a fresh home (or the given one, to start again from its save), 0.1 s of frames as the host runs them;
    // sceneName as the host's --scene (null: the battle scene)
    public static SceneBuilder Start(string inHome = null, int seed = 1, string sceneName = null)
    {
        // Removes the previous test's home, unless that home is being started again.
        if (home != null && home != inHome && Directory.Exists(home)) Directory.Delete(home, true);   // the last test's
        home = inHome ?? Path.Combine(Path.GetTempPath(), "runic-test-" + Guid.NewGuid().ToString("N"));
        scene = SceneBuilder.Build(home, seed, sceneName);
        commands = new Commands(scene, new StringWriter());
        // Runs the first 0.1 s of frames so the scene has started before the test looks at it.
        commands.Wait(0.1f);
        return scene;
    }

    public static void Wait(float seconds) { commands.Wait(seconds); }
    public static void Key(string k) { commands.Key(k); }
    public static void Button(string name) { commands.Button(name); }
    public static string Show() { return commands.Show(); }

    // buys tech-tree nodes as the player does: the tree opened, each node clicked and upgraded, the tree closed
    public static void Buy(params string[] nodes)
    {
        Button("enableTechTree");
        foreach (string n in nodes)
        {
            Run("mouse " + n);
            Run("press");
            Run("release");
            Button("upgradeSelectedNode");
        }
        Button("disableTechTree");
    }

    // any command line, as the host reads it; returns what it printed
    public static string Run(string line)
    {
        StringWriter o = new StringWriter();
        // Each line prints into its own writer, so only this command's output is returned.
        commands.output = o;
        commands.Run(line);
        return o.ToString();
    }
}
