using System.Text;
using Xunit;

public class KeyboardTests
{
    static int Count(GameRun run, string line)
    {
        return run.Lines.FindAll(l => l == line).Count;
    }

    [Fact]
    public void EachHopperPopsItsRowTurnsOnItsKeysAndEndsOnFireOrTheFloor()
    {
        // All three reach the mud together about 4.5 s in; Space lifts them until they can break out.
        StringBuilder space = new StringBuilder("wait 4.4\n");
        for (int i = 0; i < 16; i++) space.Append("key Space\nwait 0.1\n");
        GameRun free = GameRun.Start(space + "wait 6\n", null, "Keyboard");
        Assert.Equal("", free.Error);
        Assert.True(free.InOrder("scene Keyboard", "sound BrickPopSound", "sound RockCrashSound", "sound SpeedSound", "sound FireDeathSound", "scene Menu"), free.Out);
        Assert.Equal(3, Count(free, "sound RockCrashSound"));
        Assert.Equal(3, Count(free, "sound SpeedSound"));
        Assert.Equal(3, Count(free, "sound FireDeathSound"));

        // D turns OtherPlayer off its row onto the floor; the menu loads a second later.
        GameRun turned = GameRun.Start("wait 1\nkey D\nwait 4\n", null, "Keyboard");
        Assert.Equal(2, Count(turned, "sound RockCrashSound"));
        Assert.True(turned.InOrder("sound ButtonTapSound", "scene Menu"), turned.Out);
        Assert.Equal(1, Count(turned, "sound ButtonTapSound"));

        // The arrows turn Player and Bot together.
        GameRun arrows = GameRun.Start("wait 1\nkey LeftArrow\nwait 4\n", null, "Keyboard");
        Assert.Equal(1, Count(arrows, "sound RockCrashSound"));
        Assert.Equal(2, Count(arrows, "sound ButtonTapSound"));
        Assert.Contains("scene Menu", arrows.Lines);
    }
}
