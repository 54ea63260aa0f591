using UnityEngine;

public static partial class Scenes
{
    public static void PuzzleMode()
    {
        Camera camera;
        Transform c = GameScene(out camera);

        PuzzleMode puzzle = Build.Object("PuzzleMode", null, Vector3.zero).AddComponent<PuzzleMode>();
        puzzle.GameCamera = camera.transform;
        puzzle.Death = Death();
        puzzle.FireworksPrefab = Prefabs.OneShot;
        puzzle.Title = Build.Text("Title", c, "Puzzle Mode");
        puzzle.Progress = Build.Text("Progress", c, string.Empty);
        puzzle.CoinsCounter = Build.Text("CoinsCounter", c, string.Empty);
        puzzle.BlocksLeft = Build.Text("BlocksLeft", c, string.Empty, false);
        puzzle.HomeButton = Build.Button("HomeButton", c, true, puzzle.OnHomePressed);
        puzzle.ReturnButton = Build.Button("ReturnButton", c, false, puzzle.OnReturnPressed);
        puzzle.LevelCompleted = Build.UI("LevelCompleted", c, false);
        puzzle.Prize = Build.UI("Prize", puzzle.LevelCompleted.transform);

        // The level list: one entry a level, each unlocked (a button showing a tick or the coins it
        // pays) or locked.
        puzzle.LevelsPlaceholder = Build.UI("LevelsPlaceholder", c);
        puzzle.ScrollViewContent = Build.UI("ScrollViewContent", puzzle.LevelsPlaceholder.transform);
        puzzle.Levels = new GameObject[global::PuzzleLevels.MaxLevels];
        for (int i = 0; i < puzzle.Levels.Length; i++)
        {
            GameObject entry = Build.UI("Level " + (i + 1), puzzle.ScrollViewContent.transform);
            Transform unlocked = Build.Button("Unlocked", entry.transform, false, () => { }).transform;
            Build.UI("Tick", unlocked, false);
            Build.UI("Coin Icon", unlocked);
            Build.Text("Coins", unlocked, "10");
            Build.UI("Locked", entry.transform);
            Build.Text("Level Number", entry.transform, "Level " + (i + 1));
            puzzle.Levels[i] = entry;
        }
        Build.Fill(puzzle, c);

        GameObject player = Build.Object("Player", null, new Vector3(0f, 1f, 0f), false);
        player.AddComponent<Rigidbody>();
        player.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 0.6f);
        PuzzlePlayer puzzlePlayer = player.AddComponent<PuzzlePlayer>();
        puzzlePlayer._camera = camera.transform;
        puzzlePlayer._parachuete = Build.Object("Parachute", player.transform, new Vector3(0f, 1f, 0f), false).transform;
        puzzlePlayer.Clouds = new Transform[0];
        puzzle.Player = player;
    }
}
