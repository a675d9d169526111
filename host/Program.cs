// The start of Runic: builds the scene (SceneBuilder), runs 0.1 s of frames (Awake, Start, the save loads),
// then runs the player's commands one a line from standard input or from FILE (see Commands.cs).
// Frames of 1/60 s (Unity's usual rate) run only when a command asks for them (wait, key, mouse...), so a session is repeatable.
//   dotnet run --project host [-- FILE] [--home DIR] [--seed N] [--scene shop|card:RUNICID|texttester]
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string home = "runic-home", file = null, sceneName = null;
        int seed = Environment.TickCount;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--home" && i + 1 < args.Length) home = args[++i];
            else if (args[i] == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i]);
            else if (args[i] == "--scene" && i + 1 < args.Length) sceneName = args[++i];
            else file = args[i];
        }
        if (file != null && !File.Exists(file))
        {
            Console.Error.WriteLine("no file " + file);
            return 1;
        }
        SceneBuilder scene;
        try { scene = SceneBuilder.Build(home, seed, sceneName); }
        catch (ArgumentException e)   // no such scene or runic
        {
            Console.Error.WriteLine(e.Message);
            return 1;
        }
        Commands commands = new Commands(scene, Console.Out);
        commands.Wait(0.1f);
        TextReader input = file != null ? new StreamReader(file) : Console.In;
        bool prompt = file == null && !Console.IsInputRedirected;
        string line;
        while (!Engine.quitRequested)
        {
            if (prompt) Console.Write("> ");
            if ((line = input.ReadLine()) == null || !commands.Run(line)) break;
        }
        return 0;
    }
}
