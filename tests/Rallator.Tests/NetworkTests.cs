/*
 * Checks K2Socket1's framing against a loopback peer. Connect points ServerManager at a listener
 * on a free port, installs a NetScene as the current scene so dispatched events collect in its
 * list, connects the session and accepts the peer. Each frame is a tag, a big-endian service, a
 * big-endian length and a protobuf body. Requests carry an 8-byte tag and replies a 2-byte one.
 * Events reach the scene as Dispatched pumps its Update.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ProtoBuf;
using rallator.proto;
using UnityEngine;
using Xunit;

// K2Socket1 framing and the path of a reply to the current scene's queue, against a loopback peer.
[Collection("RallatorContext")]
public class NetworkTests : IDisposable
{
	/// <summary>
	/// Resets the Unity host so the next test starts without this scene or server.
	/// </summary>
	public void Dispose() => UnityHost.Reset();

	class NetScene : BaseScene
	{
		public readonly List<KEvent> events = new List<KEvent>();
		/// <summary>
		/// Records each event so tests can count what reached the scene.
		/// </summary>
		public override void OnDispatch(KEvent kEvent) { events.Add(kEvent); }
		public override void OnConnectSuccess() { }
	}

	static K2Socket1 Connect(out Socket peer, out NetScene scene)
	{
		// Port 0 lets the system choose a free port. The listener accepts one peer and then stops.
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		ServerManager.GetInstance().ChangeServer(new ServerInfo("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, 1, "test", 0));
		scene = new GameObject("NetScene").AddComponent<NetScene>();
		RallatorContext.GetInstance().mCurrentScence = scene;
		var session = new K2Socket1();
		session.Connect();
		peer = listener.AcceptSocket();
		// A 5 s timeout makes Read fail instead of hanging when nothing arrives.
		peer.ReceiveTimeout = 5000;
		listener.Stop();
		return session;
	}

	/// <summary>
	/// Reads a big-endian int; for example, bytes 00 00 00 96 give 150.
	/// </summary>
	static int Int(byte[] b, int at) => IPAddress.NetworkToHostOrder(BitConverter.ToInt32(b, at));

	static byte[] Read(Socket s, int n)
	{
		var b = new byte[n];
		// Receive may return fewer bytes than asked, so this loops until n bytes have arrived.
		for (int r = 0; r < n;) r += s.Receive(b, r, n - r, SocketFlags.None);
		return b;
	}

	/// <summary>
	/// Builds a reply frame: tag, service and length in network order, then the body.
	/// </summary>
	static byte[] Reply(string tag, int service, object msg)
	{
		var ms = new MemoryStream();
		new BmLibSerializer().Serialize(ms, msg);
		var f = new List<byte>(Encoding.ASCII.GetBytes(tag));
		f.AddRange(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(service)));
		f.AddRange(BitConverter.GetBytes(IPAddress.HostToNetworkOrder((int)ms.Length)));
		f.AddRange(ms.ToArray());
		return f.ToArray();
	}

	// Runs the scene's frames until it has dispatched an event, then a little longer for strays.
	static List<KEvent> Dispatched(NetScene scene)
	{
		// Pumps up to 5 s until an event arrives, then 300 ms more, so a duplicate would show in
		// the count.
		for (int i = 0; i < 100 && scene.events.Count == 0; i++) { Thread.Sleep(50); scene.Update(); }
		for (int i = 0; i < 6; i++) { Thread.Sleep(50); scene.Update(); }
		return scene.events;
	}

	[Fact]
	public void RequestCarriesTagServiceLengthAndMessage()
	{
		K2Socket1 session = Connect(out Socket peer, out _);
		session.RequestInitConfig();
		// The header is 16 bytes: the 8-byte tag, the service at 8 and the body length at 12.
		byte[] head = Read(peer, 16);
		Assert.Equal("CALRELIO", Encoding.ASCII.GetString(head, 0, 8));
		Assert.Equal(150, Int(head, 8));
		var msg = Serializer.Deserialize<CommonVectorValue>(new MemoryStream(Read(peer, Int(head, 12))));
		Assert.Equal(new[] { "1.4.3", RallatorConstants.CP_CODE, "android" }, msg.lstStringValue.ToArray());
		session.DisconnectSocket();
		peer.Close();
	}

	[Theory]
	[InlineData(5)]
	[InlineData(14)]
	public void ReplyInTwoPiecesReachesSceneAsOneEvent(int split)
	{
		K2Socket1 session = Connect(out Socket peer, out NetScene scene);
		// With a 2-byte tag the header is 10 bytes, so a split at 5 cuts the service field and a
		// split at 14 cuts the body.
		byte[] frame = Reply("CA", 150, new InitInfoResponse { hasError = false, message = "hello" });
		peer.Send(frame, 0, split, SocketFlags.None);
		Thread.Sleep(300);
		peer.Send(frame, split, frame.Length - split, SocketFlags.None);
		KEvent e = Assert.Single(Dispatched(scene));
		Assert.Equal(KEventID.INIT_CONFIG, e.eventId);
		Assert.Equal("hello", ((InitInfoResponse)e.dataObject).message);
		session.DisconnectSocket();
		peer.Close();
	}

	[Fact]
	public void ReplyWithWrongTagIsDropped()
	{
		K2Socket1 session = Connect(out Socket peer, out NetScene scene);
		// The wrong-tag frame must not reach the scene; only the later valid frame is dispatched.
		peer.Send(Reply("XX", 150, new InitInfoResponse { message = "bad" }));
		Thread.Sleep(300);
		var balance = new CommonVectorValue();
		balance.lstIntValue.Add(777);
		peer.Send(Reply("CA", 25, balance));
		KEvent e = Assert.Single(Dispatched(scene));
		Assert.Equal(KEventID.UPDATE_BALANCE, e.eventId);
		Assert.Equal(777L, ((CommonVectorValue)e.dataObject).lstIntValue[0]);
		session.DisconnectSocket();
		peer.Close();
	}
}
