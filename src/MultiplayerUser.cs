/// <summary>
/// One participant of a multiplayer room, as Multiplayer tracks it. An empty character means none
/// was received, and Multiplayer then falls back to "Bunny".
/// </summary>
public class MultiplayerUser
{
    public string id = string.Empty;
    public bool isMe;
    public int pings;
    public float delay;
    public string character = string.Empty;
}
