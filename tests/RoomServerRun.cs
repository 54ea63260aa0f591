using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

/// <summary>
/// The stand-in room server on a free loopback port, for one test.
/// </summary>
public sealed class RoomServerRun : IDisposable
{
    readonly Process _process;
    public readonly string Address;

    /// <summary>
    /// A loopback address with a port that nothing listens on.
    /// </summary>
    public static string FreeAddress()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string address = "127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return address;
    }

    public RoomServerRun()
    {
        Address = FreeAddress();
        ProcessStartInfo info = new ProcessStartInfo("dotnet");
        info.ArgumentList.Add(typeof(RoomServer).Assembly.Location);
        info.Environment["GAME_ROOM_SERVER"] = Address;
        info.RedirectStandardOutput = true;
        _process = Process.Start(info);
        _process.StandardOutput.ReadLine();
    }

    public Dictionary<string, string> Setting { get { return new Dictionary<string, string> { { "GAME_ROOM_SERVER", Address } }; } }

    /// <summary>
    /// A plain connection to the server, speaking its line protocol for a game that is not run.
    /// </summary>
    public sealed class Client
    {
        readonly TcpClient _tcp;
        readonly StreamReader _reader;
        readonly StreamWriter _writer;

        public Client(RoomServerRun server)
        {
            string[] parts = server.Address.Split(':');
            _tcp = new TcpClient(parts[0], int.Parse(parts[1]));
            _tcp.ReceiveTimeout = 5000;
            _reader = new StreamReader(_tcp.GetStream());
            _writer = new StreamWriter(_tcp.GetStream()) { AutoFlush = true };
        }

        public void Send(string line) { _writer.WriteLine(line); }
        public string Read() { return _reader.ReadLine(); }
    }

    public void Dispose()
    {
        _process.Kill(true);
        _process.Dispose();
    }
}
