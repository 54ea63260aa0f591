using System.IO;
using System.Net.Sockets;
using Xunit;

public class RoomServerTests
{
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
        public bool Waiting() { return _tcp.Available == 0; }
    }

    [Fact]
    public void RoomsFormInJoinOrderOnceTheFirstHasItsOpponentsAndRelayMessages()
    {
        using (RoomServerRun server = new RoomServerRun())
        {
            Client a = new Client(server), b = new Client(server), c = new Client(server), d = new Client(server);
            a.Send("JOIN 2 3");
            System.Threading.Thread.Sleep(200);
            b.Send("JOIN 1 3");
            System.Threading.Thread.Sleep(300);
            Assert.True(a.Waiting() && b.Waiting());
            c.Send("JOIN 2 3");
            Assert.Equal("ROOM p1 p1,p2,p3", a.Read());
            Assert.Equal("ROOM p2 p1,p2,p3", b.Read());
            Assert.Equal("ROOM p3 p1,p2,p3", c.Read());

            d.Send("JOIN 1 1");
            b.Send("ALL QQ==");
            Assert.Equal("FROM p2 QQ==", a.Read());
            Assert.Equal("FROM p2 QQ==", c.Read());
            c.Send("TO p1 SQ==");
            Assert.Equal("FROM p3 SQ==", a.Read());
            System.Threading.Thread.Sleep(300);
            Assert.True(b.Waiting() && d.Waiting());
        }
    }
}
