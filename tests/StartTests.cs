/*
 * Starts the game, checks that Loading comes before Menu, that the swipes change the mode text,
 * and that Escape quits.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void TheStartLoadsTheMenuAndSwipesTurnTheModeCarousel()
    {
        GameRun run = GameRun.Start("wait 8\nswipe left\nwait 1\nswipe right\nwait 1\nkey Escape\n");

        Assert.Equal("", run.Error);
        // Each search starts from the index found before it, so together the searches prove the
        // order.
        int loading = run.IndexOf("scene Loading");
        int menu = run.IndexOf("scene Menu", loading);
        int multi = run.IndexOf("text GameModeText: Tap For Multiplayer", menu);
        int endless = run.IndexOf("text GameModeText: TAP For Endless", multi);
        Assert.Equal(0, loading);
        Assert.True(menu > 0 && multi > menu && endless > multi, run.Out);
        // Escape must leave "quit" as the last output line.
        Assert.Equal("quit", run.Lines[run.Lines.Count - 1]);
    }
}
