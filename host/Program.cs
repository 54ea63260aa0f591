using System;
using UnityEngine;

/// <summary>
/// The start: registers each scene's builder under the name the game loads and runs the engine
/// stand-in's frame loop, fed by the commands on standard input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Engine.RegisterScene("Loading", Scenes.Loading);
        Engine.RegisterScene("Menu", Scenes.Menu);
        Engine.RegisterScene("Puzzle Mode", Scenes.PuzzleMode);
        Engine.RegisterScene("MultiPlayer", Scenes.MultiPlayer);
        Engine.RegisterScene("Keyboard", Scenes.Keyboard);
        Engine.Run(args.Length > 0 ? args[0] : "Loading", Console.In);
    }
}
