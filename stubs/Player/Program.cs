// Stand-in for the Unity player on a phone, written for this project: starts the game's first scene
// (Main, or the scene named on the command line) and reads commands from standard input, one a line.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        EngineLoop.StartScene(args.Length > 0 ? args[0] : "Main");
        // The first frames run before anyone can look: every Update has had its turn.
        EngineLoop.Run(0.1f);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            Console.Write(PlayerCommands.Execute(line));
        }
        return 0;
    }
}
