/*
 * Tests Network over loopback. The receive callbacks push tagged strings into a blocking
 * collection, and Next waits up to 5 s for each one, returning null on timeout. The connect
 * callbacks capture each side's socket, so the sends below depend on them having run by then.
 */
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Threading;
using WindmillEngine;
using Xunit;

public class NetworkTests {
	[Fact]
	public void ServerAndClientExchangeText() {
		var got = new BlockingCollection<string>();
		string Next() => got.TryTake(out string text, 5000) ? text : null;
		Socket toClient = null, toServer = null;
		Network server = new Network(), client = new Network();
		server.NetIni((s, data) => got.Add("server " + data), (s, ip) => toClient = s, s => got.Add("gone"));
		client.NetIni((s, data) => got.Add("client " + data), (s, ip) => toServer = s, null);
		Assert.True(server.CreateServer(47301) && client.CreateClient("127.0.0.1", 47301));
		client.NetSend(toServer, "hello");
		Assert.Equal("server hello", Next());
		server.NetSend(toClient, "welcome");
		Assert.Equal("client welcome", Next());
		// Splits the two UTF-8 bytes of é across sends with a pause between them. The pieces
		// likely arrive in separate reads, and one é must still come out.
		toServer.Send(new byte[] { 0xC3 });
		Thread.Sleep(200);
		toServer.Send(new byte[] { 0xA9 });
		Assert.Equal("server \u00E9", Next());
		client.CloseConnect(toServer);
		Assert.Equal("gone", Next());
	}

	[Fact]
	public void ErrorPaths() {
		Network net = new Network();
		net.CreateServer(47302);
		// Binding the same port twice fails, so false is returned.
		Assert.False(net.CreateServer(47302));
		// Nothing listens on this port, so the connection is refused.
		Assert.False(net.CreateClient("127.0.0.1", 47303));
		Socket s = new Socket(SocketType.Stream, ProtocolType.Tcp);
		s.Close();
		// Passes only if sending on a closed socket does not throw.
		net.NetSend(s, "lost");
	}
}
