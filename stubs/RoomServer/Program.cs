// Stand-in for the game service's real-time multiplayer server: matchmaking and message relay on
// loopback. A client sends "JOIN min max" (opponents); once enough clients wait, a room forms in the
// order they joined and each gets "ROOM selfId id1,id2,...". "ALL data" and "TO id data" are relayed
// as "FROM sender data".
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public class RoomServer
{
    class Client
    {
        public string Id;
        public StreamWriter Writer;
        public int Min, Max;
        public List<Client> Room;
    }

    readonly List<Client> _waiting = new List<Client>();
    int _next;

    public static void Main(string[] args)
    {
        string server = Environment.GetEnvironmentVariable("GAME_ROOM_SERVER");
        if (string.IsNullOrEmpty(server)) server = "127.0.0.1:7777";
        string[] parts = server.Split(':');
        TcpListener listener = new TcpListener(IPAddress.Parse(parts[0]), int.Parse(parts[1]));
        listener.Start();
        Console.WriteLine("room server on " + server);
        RoomServer rooms = new RoomServer();
        while (true)
        {
            TcpClient tcp = listener.AcceptTcpClient();
            new Thread(() => rooms.Serve(tcp)) { IsBackground = true }.Start();
        }
    }

    void Serve(TcpClient tcp)
    {
        Client client = new Client();
        try
        {
            StreamReader reader = new StreamReader(tcp.GetStream());
            client.Writer = new StreamWriter(tcp.GetStream()) { AutoFlush = true };
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string[] words = line.Split(' ');
                lock (this)
                {
                    if (words[0] == "JOIN" && words.Length == 3 && client.Id == null)
                    {
                        client.Id = "p" + (++_next);
                        client.Min = int.Parse(words[1]);
                        client.Max = int.Parse(words[2]);
                        _waiting.Add(client);
                        Match();
                    }
                    else if (client.Room != null && words[0] == "ALL" && words.Length == 2)
                    {
                        foreach (Client other in client.Room)
                            if (other != client) Send(other, "FROM " + client.Id + " " + words[1]);
                    }
                    else if (client.Room != null && words[0] == "TO" && words.Length == 3)
                    {
                        foreach (Client other in client.Room)
                            if (other.Id == words[1]) Send(other, "FROM " + client.Id + " " + words[2]);
                    }
                }
            }
        }
        catch (Exception)
        {
        }
        lock (this)
        {
            _waiting.Remove(client);
            if (client.Room != null) client.Room.Remove(client);
        }
        tcp.Close();
    }

    /// <summary>
    /// The first waiting client sets the size: the room forms once it has at least its least number
    /// of opponents, and takes at most its greatest, in the order the clients joined.
    /// </summary>
    void Match()
    {
        if (_waiting.Count == 0 || _waiting.Count < _waiting[0].Min + 1) return;
        List<Client> room = _waiting.GetRange(0, Math.Min(_waiting.Count, _waiting[0].Max + 1));
        _waiting.RemoveRange(0, room.Count);
        List<string> ids = room.ConvertAll(c => c.Id);
        foreach (Client c in room)
        {
            c.Room = room;
            Send(c, "ROOM " + c.Id + " " + string.Join(",", ids));
        }
    }

    static void Send(Client client, string line)
    {
        try
        {
            client.Writer.WriteLine(line);
        }
        catch (IOException)
        {
        }
    }
}
