// Stand-in for the game service's real-time multiplayer client: it joins a room on the stand-in room
// server (GAME_ROOM_SERVER, default 127.0.0.1:7777) and relays byte messages; its events arrive on
// the main thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace Room
{
    public class RoomClient
    {
        public const string DefaultServer = "127.0.0.1:7777";

        TcpClient _tcp;
        StreamWriter _writer;
        public string SelfId = string.Empty;
        public List<string> ParticipantIds = new List<string>();
        public event Action<bool> Connected;
        public event Action<string, byte[]> Received;

        public void Join(int minOpponents, int maxOpponents)
        {
            string server = Environment.GetEnvironmentVariable("GAME_ROOM_SERVER");
            if (string.IsNullOrEmpty(server)) server = DefaultServer;
            Thread thread = new Thread(() => Run(server, minOpponents, maxOpponents));
            thread.IsBackground = true;
            thread.Start();
        }

        void Run(string server, int minOpponents, int maxOpponents)
        {
            bool joined = false;
            try
            {
                string[] parts = server.Split(':');
                _tcp = new TcpClient(parts[0], int.Parse(parts[1]));
                StreamReader reader = new StreamReader(_tcp.GetStream());
                lock (this)
                {
                    _writer = new StreamWriter(_tcp.GetStream());
                    _writer.AutoFlush = true;
                    _writer.WriteLine("JOIN " + minOpponents + " " + maxOpponents);
                }
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] words = line.Split(' ');
                    if (words[0] == "ROOM" && words.Length == 3)
                    {
                        joined = true;
                        Engine.OnMainThread(() =>
                        {
                            SelfId = words[1];
                            ParticipantIds = new List<string>(words[2].Split(','));
                            if (Connected != null) Connected(true);
                        });
                    }
                    else if (words[0] == "FROM" && words.Length == 3)
                    {
                        byte[] data = Convert.FromBase64String(words[2]);
                        Engine.OnMainThread(() => { if (Received != null) Received(words[1], data); });
                    }
                }
            }
            catch (Exception)
            {
            }
            if (!joined) Engine.OnMainThread(() => { if (Connected != null) Connected(false); });
        }

        void Send(string line)
        {
            lock (this)
            {
                try
                {
                    if (_writer != null) _writer.WriteLine(line);
                }
                catch (IOException)
                {
                }
            }
        }

        public void SendToAll(byte[] data) { Send("ALL " + Convert.ToBase64String(data)); }
        public void SendTo(string id, byte[] data) { Send("TO " + id + " " + Convert.ToBase64String(data)); }

        public void Leave()
        {
            Connected = null;
            Received = null;
            lock (this)
            {
                if (_tcp != null) _tcp.Close();
                _writer = null;
            }
        }
    }
}
