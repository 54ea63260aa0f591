/*
 * Checks endless-mode rules inside the shared world by setting manager fields directly. Challenges
 * run through eight kinds, and each round of eight raises the targets; the last challenge stays in
 * place once done. Each depth draws levels from its own range, scores update the running average
 * and the best, and the mode carousel turns both ways only while the menu is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[Collection("World")]
public class EndlessRulesTests
{
    public EndlessRulesTests()
    {
        World.Menu();
    }

    [Fact]
    public void ChallengesCycleThroughEightKindsAndStepUpEveryEight()
    {
        ChallengesManager challenges = ChallengesManager.current;
        // The eight kinds alternate between totals across games and counts within one game.
        string[] first = { "Destroy 25 blocks in total.", "Collect 5 coins in one game.", "Somersault 25 times in total.", "Destroy 5 rocks in one game.",
            "Destroy 10 blocks in one game.", "Collect 25 coins in total.", "Somersault 10 times in one game.", "Destroy 25 rocks in total." };
        for (int i = 0; i < 8; i++)
        {
            challenges.CurrentChallenge = i + 1;
            Assert.Equal(first[i], challenges.GetCurrentChallenge());
        }
        // Challenge 10 is the second kind in the second round, so its target steps up from 5 coins
        // to 10.
        challenges.CurrentChallenge = 10;
        Assert.Equal("Collect 10 coins in one game.", challenges.GetCurrentChallenge());
        challenges.CoinsCollectedInGame = 12;
        // Progress is capped at the target: 12 coins collected shows as 10 - 10.
        Assert.Equal("10 - 10", challenges.GetCurrentProgress());
        // Challenge 16 is the eighth kind in the second round: 25 rocks becomes 50, and 7
        // destroyed shows as 7 - 50.
        challenges.CurrentChallenge = 16;
        challenges.RocksDestroyedInTotal = 7;
        Assert.Equal("Destroy 50 rocks in total.", challenges.GetCurrentChallenge());
        Assert.Equal("7 - 50", challenges.GetCurrentProgress());
    }

    [Fact]
    public void TheLastChallengeStaysPutOnceCompleted()
    {
        ChallengesManager challenges = ChallengesManager.current;
        challenges.ChallengesCompleted = challenges.MaxChallenges - 1;
        challenges.CurrentChallenge = challenges.MaxChallenges;
        challenges.RocksDestroyedInTotal = 1000;
        challenges.OnChallengeComplete();
        Assert.True(challenges.AllChallengesCompleted());
        // Completing the last challenge leaves CurrentChallenge at MaxChallenges instead of moving
        // past it.
        Assert.Equal(challenges.MaxChallenges, challenges.CurrentChallenge);
        challenges.RocksDestroyedInTotal = 1000;
        // The same challenge does not count as completed again, and the completed count stays at
        // MaxChallenges.
        Assert.False(challenges.IsChallengeCompleted());
        challenges.OnChallengeComplete();
        Assert.Equal(challenges.MaxChallenges, challenges.ChallengesCompleted);
    }

    [Fact]
    public void EachDepthDrawsItsLevelsFromItsOwnRange()
    {
        // Levels 1-10 hold five blocks each and levels 11-20 six; depth 5 chains two segments from 1-20.
        Dictionary<int, int[]> counts = new Dictionary<int, int[]> { { 0, new[] { 5 } }, { 1, new[] { 5 } }, { 2, new[] { 6 } }, { 5, new[] { 10, 11, 12 } } };
        foreach (KeyValuePair<int, int[]> depth in counts)
            for (int i = 0; i < 20; i++)
            {
                GameManager.current.CurrentDepth = depth.Key;
                GameManager.current.LoadLevel(Vector3.zero, true, Vector3.zero, 0);
                Assert.Contains(GameManager.current.GetBricksCount(), depth.Value);
                // The loaded blocks are switched off so the next load's count holds only its own
                // blocks.
                foreach (Transform block in GameManager.current.GetBrick(0).transform.parent) block.gameObject.SetActive(false);
            }
    }

    [Fact]
    public void TheAverageScoreRunsOnAndTheBestOnlyRises()
    {
        SessionManager session = SessionManager.current;
        session.GamePlays = 3;
        session.AverageScore = 10;
        session.BestScore = 20;
        // The average runs on across games: (10 × 3 + 14) / 4 = 11; then (11 × 4 + 31) / 5 = 15,
        // while the best rises only to 31.
        session.OnGameOver(14);
        Assert.Equal(4, session.GamePlays);
        Assert.Equal(11f, session.AverageScore);
        Assert.Equal(20, session.BestScore);
        session.OnGameOver(31);
        Assert.Equal(31, session.BestScore);
        Assert.Equal(15f, session.AverageScore);
    }

    [Fact]
    public void TheModeCarouselTurnsBothWays()
    {
        UIManager ui = UIManager.current;
        ui.GameStatus = UIManager.GameStatuses.Menu;
        ui.GameMode = UIManager.GameModes.SinglePlayer;
        UIManager.GameModes[] right = { UIManager.GameModes.MultiPlayer, UIManager.GameModes.PuzzleMode, UIManager.GameModes.SinglePlayer };
        string[] texts = { "Tap For Multiplayer", "TAP FOR Puzzle", "TAP For Endless" };
        for (int i = 0; i < 3; i++)
        {
            ui.OnRightArrowClick();
            Assert.Equal(right[i], ui.GameMode);
            Assert.Equal(texts[i], ui.GameModeText.text);
        }
        // After three right turns the carousel is back on SinglePlayer, with MultiPlayer 4 units
        // along x and -4 along z from it.
        Assert.Equal(ui.MultiPlayer.transform.position, ui.SinglePlayer.transform.position + new Vector3(4f, 0f, -4f));
        UIManager.GameModes[] left = { UIManager.GameModes.PuzzleMode, UIManager.GameModes.MultiPlayer, UIManager.GameModes.SinglePlayer };
        foreach (UIManager.GameModes mode in left)
        {
            ui.OnLeftArrowClick();
            Assert.Equal(mode, ui.GameMode);
        }
        Assert.Equal(ui.PuzzleMode.transform.position, ui.SinglePlayer.transform.position - new Vector3(4f, 0f, -4f));
        // Outside the menu the arrows do nothing, so the mode stays SinglePlayer.
        ui.GameStatus = UIManager.GameStatuses.Challenges;
        ui.OnRightArrowClick();
        Assert.Equal(UIManager.GameModes.SinglePlayer, ui.GameMode);
    }
}
