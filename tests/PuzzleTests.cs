/*
 * Plays the first puzzle level in a game process twice over one prefs file. The first run clears
 * the level and the second run fails it, reading the progress saved by the first run.
 */
using Xunit;

public class PuzzleTests
{
    /// <summary>
    /// Waits for the menu, swipes right to the puzzle mode, taps, then waits for the level list.
    /// </summary>
    const string ToThePuzzleList = "wait 7\nswipe right\nwait 1\ntap\nwait 1\n";

    [Fact]
    public void LevelOneIsClearedPaysAndUnlocksLevelTwoAndAFallFailsIt()
    {
        string prefs = GameRun.NewPrefs("Coins", "0");
        // Level 2 is still locked, so that click is expected to fail; the swipes then clear level
        // 1 and the tap returns to the list.
        GameRun cleared = GameRun.Start(ToThePuzzleList + "click Level 2/Unlocked\nclick Level 1/Unlocked\nwait 6\n"
            + "swipe down\nwait 1.3\nswipe down\nwait 1.3\nswipe down\nwait 1.3\nswipe down\nwait 1.3\nswipe down\nwait 2\n"
            + "swipe down\nwait 1.3\nswipe left\nwait 1.3\nswipe up\nwait 1.3\nswipe left\nwait 6\ntap\nwait 2\n", prefs);

        Assert.Equal("no active button Level 2/Unlocked\n", cleared.Error);
        // The coins go from 0 to 10, and the list that comes back shows progress 1 and Level 2.
        Assert.True(cleared.InOrder("text GameModeText: TAP FOR Puzzle", "scene Puzzle Mode", "text Progress: 0 - 26", "text Title: Level 1",
            "sound SpringSound", "sound KidsCheeringSound", "text CoinsCounter: 10", "sound FireworksSound",
            "scene Puzzle Mode", "text Progress: 1 - 26", "text Title: Level 2"), cleared.Out);
        Assert.Equal("1", GameRun.Prefs(prefs, "LastLevelCompleted"));

        // A single swipe up ends the level with 9 blocks left; the tap retries it, Escape leaves,
        // and Home returns to the menu.
        GameRun failed = GameRun.Start(ToThePuzzleList + "click Level 1/Unlocked\nwait 6\nswipe up\nwait 5\ntap\nwait 1\nkey Escape\nwait 1\nclick HomeButton\nwait 1\n", prefs);
        Assert.Equal("", failed.Error);
        Assert.True(failed.InOrder("text Progress: 1 - 26", "text Title: Level 1", "sound BrickPopSound", "text BlocksLeft: 9", "sound LevelFailedSound",
            "scene Puzzle Mode", "text Title: Level 1", "scene Puzzle Mode", "scene Menu"), failed.Out);
        Assert.DoesNotContain("sound KidsCheeringSound", failed.Lines);
    }
}
