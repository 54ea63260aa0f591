/*
 * Drives the puzzle mode inside the test process through World, setting SessionManager state
 * directly instead of by play. One test checks how the level list shows locked, unlocked, ticked
 * and coin-marked levels; the other replays a level that is already completed.
 */
using UnityEngine;
using Xunit;

[Collection("World")]
public class PuzzleRulesTests
{
    [Fact]
    public void TheListUnlocksOneLevelPastTheLastCompletedAndTicksTheOnesBefore()
    {
        PuzzleMode puzzle = World.Puzzle();
        // With 2 completed, indexes 0 and 1 are ticked, index 2 is unlocked with a coin icon, and
        // index 3 on is locked.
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
    public void AClearedLevelPaysOnlyTheFirstTime()
    {
        PuzzleMode puzzle = World.Puzzle();
        SessionManager.current.LastLevelCompleted = 1;
        int coins = SessionManager.current.Coins;
        // Level 1 is already counted as completed, so clearing it is a replay.
        puzzle.LoadLevel(1);
        // Every block of the level popped.
        foreach (GameObject go in Engine.Objects.ToArray())
            if (go.activeInHierarchy && System.Array.IndexOf(new[] { "Land", "Fire", "Rock", "Spring", "Mud", "Speed", "Coin" }, go.tag) >= 0) go.SetActive(false);
        // With no blocks left, this death should count as a clear; the 80 frames let the end
        // sequence play out.
        puzzle.OnDeathEnter(Vector3.zero);
        World.Frames(80);
        Assert.True(puzzle.LevelCompleted.activeSelf);
        Assert.False(puzzle.Prize.activeSelf);
        // Neither the coins nor the completion count may change on a replay.
        Assert.Equal(coins, SessionManager.current.Coins);
        Assert.Equal(1, SessionManager.current.LastLevelCompleted);
    }
}
