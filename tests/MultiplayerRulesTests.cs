/*
 * Drives a multiplayer match in the shared world against a local room server, using two raw
 * clients to act as the other participants. The test checks the exchange of characters and the
 * arena pick, that a hop received for one participant moves only that participant's bunny, and the
 * place given when others are dead. It also checks a hop to the arena corner and a fall through
 * mud. The room-server environment variable is restored afterwards for the other tests.
 */
using System;
using UnityEngine;
using Xunit;

[Collection("World")]
public class MultiplayerRulesTests
{
    /// <summary>
    /// Payloads travel base64-encoded in the text lines of the room server.
    /// </summary>
    static string Message(params byte[] data) { return Convert.ToBase64String(data); }

    /// <summary>
    /// Only an active bunny with that participant id counts, so copies that have been switched off
    /// are skipped.
    /// </summary>
    static MultiPlayerBunny Bunny(string id)
    {
        foreach (GameObject go in Engine.Objects)
        {
            MultiPlayerBunny bunny = go.GetComponent<MultiPlayerBunny>();
            if (bunny != null && go.activeInHierarchy && bunny.ParticipateId == id) return bunny;
        }
        return null;
    }

    [Fact]
    public void TheGameTradesCharactersAndArenasMovesOnlyTheJumpersBunnyAndCountsTheDeadForItsPlace()
    {
        World.Menu();
        string setting = Environment.GetEnvironmentVariable("GAME_ROOM_SERVER");
        using (RoomServerRun server = new RoomServerRun())
        try
        {
            Environment.SetEnvironmentVariable("GAME_ROOM_SERVER", server.Address);
            Engine.BuildScene("MultiPlayer", true);
            Multiplayer multiplayer = Multiplayer.current;
            Assert.True(World.FramesUntil(() => multiplayer.DialogueText.text == "Connecting..."));
            // The pauses make the game join first and a before b, so the room lists the game as
            // p1, a as p2 and b as p3.
            System.Threading.Thread.Sleep(300);
            RoomServerRun.Client a = new RoomServerRun.Client(server), b = new RoomServerRun.Client(server);
            a.Send("JOIN 2 3");
            System.Threading.Thread.Sleep(100);
            b.Send("JOIN 2 3");
            Assert.Equal("ROOM p2 p1,p2,p3", a.Read());
            b.Read();

            // The first participant sends its character and picks the arena; a 73 is answered with a 74.
            Assert.True(World.FramesUntil(() => multiplayer.GetUser("p2").id == "p2"));
            Assert.Equal("FROM p1 " + Message(GameSettings.StringToByte("C-" + SessionManager.current.CurrentCharacter)), a.Read());
            byte[] pick = Convert.FromBase64String(a.Read().Substring("FROM p1 ".Length));
            Assert.Equal(73, pick[0]);
            Assert.InRange(pick[1], 1, 10);
            a.Send("ALL " + Message(GameSettings.StringToByte("C-Fox")));
            // a, as p2, answers the game's pick with arena 4; the game confirms it with 74 and the
            // same arena.
            a.Send("TO p1 " + Message(73, 4));
            Assert.True(World.FramesUntil(() => multiplayer.SurviveText.activeSelf));
            Assert.Equal("FROM p1 " + Message(74, 4), a.Read());
            Assert.Equal("Fox", multiplayer.GetUser("p2").character);
            // p3 never sent a character, so its entry stays empty.
            Assert.Equal("", multiplayer.GetUser("p3").character);
            Assert.NotNull(Bunny("p2").transform.Find("Fox(Clone)"));

            // Arena 4's spawn points stand in five by five patches of land; p2 jumps one block up.
            World.Frames(240);
            Vector3 p2 = Bunny("p2").transform.position, p3 = Bunny("p3").transform.position;
            // The target is p2's rounded position, one block further along z.
            Vector3 to = new Vector3(Mathf.Round(p2.x), 0f, Mathf.Round(p2.z) + 1f);
            a.Send("ALL " + Message(65, 1, 0, 0, 1, (byte)to.x, 0, (byte)to.z));
            Assert.True(World.FramesUntil(() => Mathf.Abs(Bunny("p2").transform.position.z - to.z) < 0.01f, 240));
            Assert.Equal(to.x, Bunny("p2").transform.position.x, 2);
            // Only the bunny of the participant that sent the hop moves; p3 stays where it was.
            Assert.Equal(p3.x, Bunny("p3").transform.position.x, 2);
            Assert.Equal(p3.z, Bunny("p3").transform.position.z, 2);

            Bunny("p3").IsDead = true;
            multiplayer.OnDeathEnter(Vector3.zero, true);
            // One of the other two is dead when the game's own bunny dies, which gives second
            // place out of three.
            Assert.True(World.FramesUntil(() => multiplayer.ResultPlace.text != string.Empty, 120));
            Assert.Equal("2nd place", multiplayer.ResultPlace.text);

            // A received hop whose target is the arena's corner, at the origin, is taken too; copies glide 2 units a second.
            a.Send("ALL " + Message(65, 2, 0, 0, 1, 0, 0, 0));
            Assert.True(World.FramesUntil(() => Bunny("p2").transform.position.x < 0.01f && Bunny("p2").transform.position.z < 0.01f, 400));

            // p3 hops four blocks down into mud; once through it, its copy falls as fast as any other.
            Vector3 mud = new Vector3(Mathf.Round(p3.x), 0f, Mathf.Round(p3.z) - 4f);
            b.Send("ALL " + Message(65, 1, 0, 0, 255, (byte)mud.x, 0, (byte)mud.z));
            Assert.True(World.FramesUntil(() => Bunny("p3").transform.position.y < -1.5f, 600));
            World.Frames(60);
            // After 60 more frames the copy is below -6, so leaving the mud did not slow its fall.
            Assert.True(Bunny("p3").transform.position.y < -6f);
            Leaderboards.current.LeaveRoom();
        }
        finally
        {
            // Restored in finally, so a failed assert does not leave the variable pointing at the
            // disposed server.
            Environment.SetEnvironmentVariable("GAME_ROOM_SERVER", setting);
        }
    }
}
