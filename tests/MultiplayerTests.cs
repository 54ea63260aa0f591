/*
 * Runs whole game processes against a local room server to check multiplayer matches from end to
 * end. The "Alone" collection turns off parallel runs, so no other test shares the machine while
 * games keep time. Each game gets a script of wait, swipe, tap and click lines and writes its
 * events as output lines, which the tests match in order. One test drives two room clients by hand
 * with JOIN and ALL lines and decodes the base64 payloads the game sends. Another points the game
 * at an address where nothing listens.
 */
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
    /// <summary>
    /// Waits for the menu, swipes left to the multiplayer mode and taps to enter it.
    /// </summary>
    const string ToTheArena = "wait 7\nswipe left\nwait 1\ntap\n";

    [Fact]
    public void AMatchOfThreeEndsWithEachGamesPlace()
    {
        // The server is disposed only when the block ends, after all three games have finished.
        using (RoomServerRun server = new RoomServerRun())
        {
            // A bunny left alone hops off its block after seven seconds; each swipe puts that off.
            GameRun first = GameRun.Launch(ToTheArena + "wait 5\nswipe up\nwait 6\nswipe up\nwait 16\nclick LeaderboardsButton\nwait 1\n", null, null, server.Setting);
            GameRun second = GameRun.Launch(ToTheArena + "wait 5\nswipe up\nwait 22\n", null, null, server.Setting);
            // With no swipe at all, this game drops first and should place third.
            GameRun third = GameRun.Launch(ToTheArena + "wait 28\n", null, null, server.Setting);
            // All three are launched before any is finished, so they join the same room together.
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
    public void ABunnyLeftOnARockSendsNoHop()
    {
        using (RoomServerRun server = new RoomServerRun())
        {
            // Two hand-driven clients fill the room before the game joins.
            RoomServerRun.Client first = new RoomServerRun.Client(server), second = new RoomServerRun.Client(server);
            first.Send("JOIN 2 3");
            // The pause makes the first client join first, so it is p1 and the game becomes p3.
            System.Threading.Thread.Sleep(100);
            second.Send("JOIN 2 3");
            // The game joins third and spawns in arena 4 three blocks above a rock, hops onto it and stays.
            GameRun game = GameRun.Launch(ToTheArena + "wait 4\nswipe down\nwait 1.5\nswipe down\nwait 1.5\nswipe down\nwait 11\n", null, null, server.Setting);
            // Gives the game time to pass its seven-second menu wait and reach the arena.
            System.Threading.Thread.Sleep(8000);
            Assert.Equal("ROOM p1 p1,p2,p3", first.Read());
            // The first client broadcasts a two-byte message to the room.
            first.Send("ALL " + System.Convert.ToBase64String(new byte[] { 73, 4 }));
            game.Finish();
            // A message from the second client marks the end of what the game sent.
            string end = System.Convert.ToBase64String(new byte[] { 1 });
            second.Send("ALL " + end);

            List<string> hops = new List<string>();
            string line;
            // Everything the first client receives is read until the marker; lines not from p3
            // decode to empty arrays and are skipped.
            while ((line = first.Read()) != "FROM p2 " + end)
            {
                byte[] data = line.StartsWith("FROM p3 ") ? System.Convert.FromBase64String(line.Substring(8)) : new byte[0];
                // Only 8-byte payloads whose first byte is 65 count, recorded as bytes 2, 3 and 4.
                if (data.Length == 8 && data[0] == 65) hops.Add(data[2] + " " + data[3] + " " + data[4]);
            }
            Assert.Equal("", game.Error);
            // Exactly three such messages, one per swipe down; a fourth would mean a hop while
            // resting on the rock.
            Assert.Equal(new[] { "0 0 255", "0 0 255", "0 0 255" }, hops);
        }
    }

    [Fact]
    public void WithNoServerTheMatchFailsAndATapRetries()
    {
        // An address with nothing listening, handed to the game through its GAME_ROOM_SERVER
        // setting.
        string nowhere = RoomServerRun.FreeAddress();
        GameRun run = GameRun.Start(ToTheArena + "wait 2\ntap\nwait 2\nclick HomeButton\nwait 1\n", null, null, new Dictionary<string, string> { { "GAME_ROOM_SERVER", nowhere } });

        Assert.Equal("", run.Error);
        // The tap reloads the scene and fails again before Home returns to the menu.
        Assert.True(run.InOrder("scene MultiPlayer", "text DialogueText: Connecting...", "text DialogueText: Connection Failed!", "text TapToRestartText: Tap to Retry",
            "scene MultiPlayer", "text DialogueText: Connection Failed!", "scene Menu"), run.Out);
    }
}
