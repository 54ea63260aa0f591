using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The Menu scene built once in this process, so rule tests can call the game's managers as the
/// scene joins them. Its prefs go to a file of its own.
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
        Engine.BuildScene("Menu");
    }
}

[CollectionDefinition("World", DisableParallelization = true)]
public class WorldCollection
{
}
