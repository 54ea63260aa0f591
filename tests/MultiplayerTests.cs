using System.Collections.Generic;
using Xunit;

[CollectionDefinition("Alone", DisableParallelization = true)]
public class AloneCollection
{
}

// The three games of a match keep time each by its own clock, so they run with nothing beside them.
[Collection("Alone")]
public class MultiplayerTests
{
    const string ToTheArena = "wait 7\nswipe left\nwait 1\ntap\n";

    [Fact]
    public void AMatchOfThreeEndsWithEachGamesPlace()
    {
        using (RoomServerRun server = new RoomServerRun())
        {
            // A bunny left alone hops off its block after seven seconds; each swipe puts that off.
            GameRun first = GameRun.Launch(ToTheArena + "wait 5\nswipe up\nwait 6\nswipe up\nwait 16\nclick LeaderboardsButton\nwait 1\n", null, null, server.Setting);
            GameRun second = GameRun.Launch(ToTheArena + "wait 5\nswipe up\nwait 22\n", null, null, server.Setting);
            GameRun third = GameRun.Launch(ToTheArena + "wait 28\n", null, null, server.Setting);
            first.Finish();
            second.Finish();
            third.Finish();

            foreach (GameRun run in new[] { first, second, third })
            {
                Assert.Equal("", run.Error);
                Assert.True(run.InOrder("scene MultiPlayer", "text DialogueText: Connecting...", "sound MultiplayerStart", "ad interstitial ADMOB_ANDROID_INTERSTITIAL_ID"), run.Out);
            }
            Assert.True(first.InOrder("sound KidsCheeringSound", "text ResultPlace: 1st place", "text CoinsCounter: 210", "leaderboard LEADERBOARD_ID_PLACEHOLDER_2 3"), first.Out);
            Assert.True(second.InOrder("sound Multiplayer1stPlace", "text ResultPlace: 2nd place"), second.Out);
            Assert.True(third.InOrder("sound Multiplayer1stPlace", "text ResultPlace: 3rd place"), third.Out);
        }
    }

    [Fact]
    public void WithNoServerTheMatchFailsAndATapRetries()
    {
        string nowhere = RoomServerRun.FreeAddress();
        GameRun run = GameRun.Start(ToTheArena + "wait 2\ntap\nwait 2\nclick HomeButton\nwait 1\n", null, null, new Dictionary<string, string> { { "GAME_ROOM_SERVER", nowhere } });

        Assert.Equal("", run.Error);
        Assert.True(run.InOrder("scene MultiPlayer", "text DialogueText: Connecting...", "text DialogueText: Connection Failed!", "text TapToRestartText: Tap to Retry",
            "scene MultiPlayer", "text DialogueText: Connection Failed!", "scene Menu"), run.Out);
    }
}
