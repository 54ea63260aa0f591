using System.Collections.Generic;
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
        Assert.True(free.InOrder("scene Keyboard", "sound BrickPopSound", "sound RockCrashSound", "sound FireDeathSound", "scene Menu"), free.Out);
        Assert.Equal(3, Count(free, "sound RockCrashSound"));
        Assert.Equal(3, Count(free, "sound FireDeathSound"));
        // Each leaves its rock on the land put in its place, then pops the mud it breaks out of, the speed block and the last land.
        List<string> sounds = free.Lines.FindAll(l => l.StartsWith("sound "));
        string pop = "sound BrickPopSound", speed = "sound SpeedSound";
        Assert.Equal(new[] { pop, pop, pop, speed, speed, speed, pop, pop, pop }, sounds.GetRange(sounds.LastIndexOf("sound RockCrashSound") + 1, 9));

        // D turns OtherPlayer off its row onto the floor; the menu loads a second later.
        GameRun turned = GameRun.Start("wait 1\nkey D\nwait 4\n", null, "Keyboard");
        Assert.Equal(2, Count(turned, "sound RockCrashSound"));
        Assert.True(turned.InOrder("sound ButtonTapSound", "scene Menu"), turned.Out);
        Assert.Equal(1, Count(turned, "sound ButtonTapSound"));

        // The arrows turn Player and Bot together; they reach the floor two frames apart, and the first loads the menu.
        GameRun arrows = GameRun.Start("wait 1\nkey LeftArrow\nwait 4\n", null, "Keyboard");
        Assert.Equal(1, Count(arrows, "sound RockCrashSound"));
        Assert.Equal(1, Count(arrows, "sound ButtonTapSound"));
        Assert.Contains("scene Menu", arrows.Lines);
    }
}
