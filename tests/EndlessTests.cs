using Xunit;

public class EndlessTests
{
    // The bunny lands on the first block about five seconds after the tap. A swipe pops the block
    // it stands on at its next landing; going up (+z) runs off every level of depth 1 within three
    // hops, and the swipes stop before the game-over screen, where a touch restarts the game.
    public const string SwipeUntilFall = "swipe up\nwait 0.7\nswipe up\nwait 0.7\nswipe up\nwait 0.6\nswipe up\n";
    const string PlayUntilFall = "wait 7\ntap\nwait 6\n" + SwipeUntilFall + "wait 10\n";

    [Fact]
    public void AGamePopsBlocksEndsOnAFallAndKeepsTheBestScore()
    {
        string prefs = GameRun.NewPrefs("ShowTutorial", "no");
        GameRun first = GameRun.Start(PlayUntilFall + "click LeaderboardsButton\nclick HomeButton\nwait 1\n", prefs);

        Assert.Equal("", first.Error);
        Assert.True(first.InOrder("scene Menu", "sound BrickPopSound", "sound ParachuteOpenSound", "sound BrickPopSound", "text ScoreText: 1",
            "text ScorePanelText: 1", "sound NewBestScoreScound", "sound ButtonTapSound", "scene Menu"), first.Out);
        string best = GameRun.Prefs(prefs, "BestScore");
        Assert.True(int.Parse(best) >= 1);
        Assert.Contains("leaderboard LEADERBOARD_ID_PLACEHOLDER_1 " + best, first.Lines);

        GameRun second = GameRun.Start(PlayUntilFall.Replace("wait 6\n", "wait 5.9\ntap\n"), prefs);
        Assert.True(second.InOrder("text ScoreText: 1", "text BestScorePanelText: " + best), second.Out);
        Assert.Equal("2", GameRun.Prefs(prefs, "GamePlays"));
    }

    [Fact]
    public void TheTutorialShowsOnTheFirstRunAndAgainFromHelp()
    {
        GameRun first = GameRun.Start("wait 7\ntap\nwait 8\n");
        Assert.True(first.InOrder("text TutorialText: Pop all the blocks!", "text TutorialText: Swipe to Jump"), first.Out);

        string prefs = GameRun.NewPrefs("ShowTutorial", "no");
        GameRun later = GameRun.Start("wait 7\ntap\nwait 6\nclick HomeButton\nwait 1\nclick HelpButton\nwait 5\n", prefs);
        int help = later.IndexOf("scene Menu", later.IndexOf("scene Menu", later.IndexOf("scene Menu") + 1) + 1);
        Assert.True(help > 0, later.Out);
        Assert.True(later.IndexOf("text TutorialText: Pop all the blocks!") > help, later.Out);
    }
}
