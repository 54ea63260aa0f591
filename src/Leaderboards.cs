using UnityEngine;
using System;
using System.Collections.Generic;
using Elreno.Adrotator;
using Room;

/// <summary>
/// Persistent singleton for the game service: sign-in, leaderboards, achievements and the real-time
/// multiplayer room.
/// </summary>
public class Leaderboards : MonoBehaviour
{
    public static Leaderboards current;

    private RoomClient _room;

    void Awake()
    {
        if (current == null)
        {
            current = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void Connect(Action<bool> callback)
    {
        if (Social.localUser.authenticated)
        {
            callback(true);
            return;
        }
        Social.localUser.Authenticate(callback);
    }

    public void SubmitLeaderBoardScore(int score, bool singlePlayer)
    {
        string board = singlePlayer ? GPGSIDs.leaderboard_single_player : GPGSIDs.leaderboard_multiplayer;
        Social.ReportScore(score, board, (bool result) => { });
    }

    public void ShowLeaderboards()
    {
        Social.ShowLeaderboardUI();
    }

    public void OnAchievementCompleted(string id)
    {
        Social.ReportProgress(id, 100.0, (bool result) => { });
    }

    /// <summary>
    /// Asks for a match with at least MultiplayerMinPlayers opponents and at most three, since the
    /// arena has four spawn points.
    /// </summary>
    public void MultiplayerConnect()
    {
        LeaveRoom();
        _room = new RoomClient();
        _room.Connected += (bool result) => { if (Multiplayer.current != null) Multiplayer.current.OnRoomConnected(result); };
        _room.Received += (string sender, byte[] data) => { if (Multiplayer.current != null) Multiplayer.current.OnMessageReceived(sender, data); };
        _room.Join(MyAdRotator.current.MultiplayerMinPlayers, 3);
    }

    public string GetSelfPlayerId()
    {
        return _room != null ? _room.SelfId : string.Empty;
    }

    public List<string> GetPlayersIds()
    {
        return _room != null ? _room.ParticipantIds : new List<string>();
    }

    public void SendToAllUsers(byte[] data, bool reliable)
    {
        if (_room != null)
            _room.SendToAll(data);
    }

    public void SendToUser(byte[] data, bool reliable, string id)
    {
        if (_room != null)
            _room.SendTo(id, data);
    }

    public void LeaveRoom()
    {
        if (_room != null)
        {
            _room.Leave();
            _room = null;
        }
    }

    public void OnMultiplayerCancel()
    {
        LeaveRoom();
    }
}
