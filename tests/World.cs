using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The Menu scene built once in this process, so rule tests can call the game's managers as the
/// scene joins them and run frames without pacing. Its prefs go to a file of its own.
/// </summary>
public static class World
{
    static bool _built;

    public static void Menu()
    {
        if (_built) return;
        _built = true;
        Environment.SetEnvironmentVariable("GAME_PREFS", Path.Combine(Path.GetTempPath(), "game-world-" + Guid.NewGuid().ToString("N") + ".txt"));
        Engine.RegisterScene("Menu", Scenes.Menu);
        Engine.RegisterScene("Puzzle Mode", Scenes.PuzzleMode);
        Engine.RegisterScene("MultiPlayer", Scenes.MultiPlayer);
        Engine.BuildScene("Menu");
    }

    /// <summary>
    /// A new Puzzle Mode scene beside the menu, as a fresh load would make it.
    /// </summary>
    public static PuzzleMode Puzzle()
    {
        Menu();
        Engine.BuildScene("Puzzle Mode", true);
        return PuzzleMode.current;
    }

    /// <summary>
    /// Runs frames until the condition holds, giving the network a moment between them.
    /// </summary>
    public static bool FramesUntil(System.Func<bool> condition, int most = 600)
    {
        for (int i = 0; i < most && !condition(); i++)
        {
            Engine.Frame();
            System.Threading.Thread.Sleep(2);
        }
        return condition();
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }
}

[CollectionDefinition("World", DisableParallelization = true)]
public class WorldCollection
{
}
