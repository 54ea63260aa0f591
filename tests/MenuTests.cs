/*
 * Plays the menu end to end through GameRun scripts. It checks that a challenge that is one block
 * short completes at game over and that the next challenge is saved. It checks that the sound and
 * music switches stay off in a second run with the same prefs, and that the link buttons print
 * their URLs while a click on a button that does not exist ends the run with an error.
 */
using Xunit;

public class MenuTests
{
    [Fact]
    public void ChallengesOpenCloseAndAMetOneCompletesAtGameOver()
    {
        // 24 of the 25 blocks are already counted, so the first brick popped meets challenge 1.
        string prefs = GameRun.NewPrefs("ShowTutorial", "no", "BlocksDestroyedInTotal", "24", "Coins", "0");
        GameRun run = GameRun.Start("wait 7\nclick AchievementsButton\nclick CloseChallengesButton\nclick AchievementsButton\nkey Escape\ntap\nwait 6\n" + EndlessTests.SwipeUntilFall + "wait 14\n", prefs);

        Assert.True(run.InOrder("text CompletedChallengesText: 0 - 120", "text NextChallengeTitleText: Challenge 1",
            "text NextChallengeDescriptionText: Destroy 25 blocks in total.", "text NextChallengeProgressText: 24 - 25",
            "sound BrickPopSound", "text NextChallengeProgressText: 25 - 25", "sound ChallengeCompleteSound",
            "text CompletedChallengesText: 1 - 120", "text NextChallengeTitleText: Challenge 2",
            "text NextChallengeDescriptionText: Collect 5 coins in one game.", "text CoinsText: 10"), run.Out);
        // The next challenge is saved for later runs.
        Assert.Equal("2", GameRun.Prefs(prefs, "CurrentChallenge"));
    }

    [Fact]
    public void SoundAndMusicSwitchOffAndStayOffInTheNextRun()
    {
        string prefs = GameRun.NewPrefs();
        GameRun off = GameRun.Start("wait 7\nclick SettingsButton\nclick SoundOnOffButton\nclick MusicOnOffButton\nclick SettingsButton\nwait 2\n", prefs);
        Assert.True(off.InOrder("sound Music", "sound ButtonTapSound", "stop Music"), off.Out);
        // Only the music and one tap sound play: sound is switched off at the first click, and the
        // later clicks are silent.
        Assert.Equal(2, off.Lines.FindAll(l => l.StartsWith("sound ")).Count);

        GameRun on = GameRun.Start("wait 7\nclick SettingsButton\nclick MusicOnOffButton\nclick SoundOnOffButton\nwait 1\n", prefs);
        // Music still plays at first in the second run, so the music switch was on at that start.
        Assert.True(on.InOrder("sound Music", "sound ButtonTapSound"), on.Out);
        Assert.Equal(2, on.Lines.FindAll(l => l.StartsWith("sound ")).Count);
    }

    [Fact]
    public void LinksOpenThePageAndTheStore()
    {
        GameRun run = GameRun.Start("wait 7\nclick LikeButton\nwait 2\nclick RateButton\nclick NoSuchButton\n");
        Assert.True(run.InOrder("url fb://page/YOUR_FACEBOOK_PAGE_ID", "url https://www.facebook.com/YOUR_FACEBOOK_PAGE_ID/",
            "url market://details?id=YOUR_ANDROID_PACKAGE_ID"), run.Out);
        // A click on a button that does not exist is reported in Error, and the script does not go
        // past it.
        Assert.Equal("no active button NoSuchButton\n", run.Error);
    }
}
