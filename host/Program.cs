// The start of Runic: builds the scene (SceneBuilder), runs 0.1 s of frames (Awake, Start, the save loads),
// then runs the player's commands one a line from standard input or from FILE (see Commands.cs).
// Frames of 1/60 s (Unity's usual rate) run only when a command asks for them (wait, key, mouse...), so a session is repeatable.
//   dotnet run --project host [-- FILE] [--home DIR] [--seed N]
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string home = "runic-home", file = null;
        int seed = Environment.TickCount;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--home" && i + 1 < args.Length) home = args[++i];
            else if (args[i] == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i]);
            else file = args[i];
        }
        if (file != null && !File.Exists(file))
        {
            Console.Error.WriteLine("no file " + file);
            return 1;
        }
        SceneBuilder scene = SceneBuilder.Build(home, seed);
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
