using UnityEngine;
using Xunit;

[Collection("World")]
public class PuzzleRulesTests
{
    [Fact]
    public void TheListUnlocksOneLevelPastTheLastCompletedAndTicksTheOnesBefore()
    {
        PuzzleMode puzzle = World.Puzzle();
        SessionManager.current.LastLevelCompleted = 2;
        puzzle.RefreshLevels();

        for (int i = 0; i < puzzle.Levels.Length; i++)
        {
            Transform unlocked = puzzle.Levels[i].transform.Find("Unlocked");
            Assert.Equal(i <= 2, unlocked.gameObject.activeSelf);
            Assert.Equal(i > 2, puzzle.Levels[i].transform.Find("Locked").gameObject.activeSelf);
            if (i <= 2)
            {
                Assert.Equal(i < 2, unlocked.Find("Tick").gameObject.activeSelf);
                Assert.Equal(i == 2, unlocked.Find("Coin Icon").gameObject.activeSelf);
            }
        }
        Assert.Equal("2 - 26", puzzle.Progress.text);
    }

    [Fact]
    public void FallingWithBlocksLeftFailsAndAClearedLevelPaysOnlyTheFirstTime()
    {
        PuzzleMode puzzle = World.Puzzle();
        SessionManager.current.LastLevelCompleted = 0;
        puzzle.LoadLevel(1);
        int blocks = puzzle.GetBricksCount();
        Assert.Equal(10, blocks);
        puzzle.OnDeathEnter(Vector3.zero);
        World.Frames(80);
        Assert.Equal(blocks.ToString(), puzzle.BlocksLeft.text);
        Assert.False(puzzle.LevelCompleted.activeSelf);

        int coins = SessionManager.current.Coins;
        ClearBlocks();
        puzzle.OnDeathEnter(Vector3.zero);
        World.Frames(80);
        Assert.True(puzzle.LevelCompleted.activeSelf);
        Assert.Equal(coins + 10, SessionManager.current.Coins);
        Assert.Equal(1, SessionManager.current.LastLevelCompleted);

        puzzle = World.Puzzle();
        puzzle.LoadLevel(1);
        ClearBlocks();
        puzzle.OnDeathEnter(Vector3.zero);
        World.Frames(80);
        Assert.True(puzzle.LevelCompleted.activeSelf);
        Assert.False(puzzle.Prize.activeSelf);
        Assert.Equal(coins + 10, SessionManager.current.Coins);
    }

    static void ClearBlocks()
    {
        foreach (GameObject go in Engine.Objects.ToArray())
            if (go.activeInHierarchy && System.Array.IndexOf(new[] { "Land", "Fire", "Rock", "Spring", "Mud", "Speed", "Coin" }, go.tag) >= 0) go.SetActive(false);
    }
}
