/*
 * Drives the server over TCP as a second client. The constructor logs in with a password encrypted
 * by the server's seed, Send frames a protobuf body behind a 16-byte header, and a background
 * thread appends every reply to a shared list. Next and All read that list under its lock. Next
 * waits on the list as a monitor that the reader pulses, and hands out each reply only once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ProtoBuf;
using rallator.proto;
using Xunit;

// A second player on its own wire connection to the server stand-in, framing requests as
// K2Socket1 does and reading replies as it does.
public sealed class Wire : IDisposable
{
	readonly TcpClient client;
	readonly List<(int service, byte[] body)> received = new List<(int, byte[])>();
	/// <summary>
	/// Holds the indices into received that Next has already returned, so each reply is consumed
	/// once while All still sees it.
	/// </summary>
	readonly HashSet<int> taken = new HashSet<int>();

	public Wire(int port, string user, string password)
	{
		client = new TcpClient("127.0.0.1", port);
		new Thread(Receive) { IsBackground = true }.Start();
		Send(1, null);
		int seed = Next<LoginResponse>(1).seedCode;
		var auth = new CommonVectorValue();
		auth.lstStringValue.AddRange(new[] { user, RallatorUtil.EncryptNew(password, seed), "1.4.3", "ANDROID", "android", "", "", "wire", "", "" });
		Send(1, auth);
		Assert.NotNull(Next<LoginResponse>(1).user);
	}

	public static CommonVectorValue Ints(params long[] v)
	{
		var c = new CommonVectorValue();
		c.lstIntValue.AddRange(v);
		return c;
	}

	/// <summary>
	/// The header is 8 ASCII bytes, then the service and the body length, both big-endian, so
	/// service 351 becomes 0 0 1 95. A null message sends a body of length 0.
	/// </summary>
	public void Send(int service, object msg)
	{
		var ms = new MemoryStream();
		if (msg != null) Serializer.NonGeneric.Serialize(ms, msg);
		byte[] body = ms.ToArray(), frame = new byte[16 + body.Length];
		Encoding.ASCII.GetBytes("CALRELIO", 0, 8, frame, 0);
		for (int i = 0; i < 4; i++)
		{
			frame[8 + i] = (byte)(service >> (24 - 8 * i));
			frame[12 + i] = (byte)(body.Length >> (24 - 8 * i));
		}
		body.CopyTo(frame, 16);
		lock (client) client.GetStream().Write(frame, 0, frame.Length);
	}

	// The first reply of the service, not taken before, that matches; fails after 15 s.
	public T Next<T>(int service, Func<T, bool> match = null)
	{
		var end = DateTime.Now.AddSeconds(15);
		lock (received)
			while (true)
			{
				for (int i = 0; i < received.Count; i++)
				{
					if (received[i].service != service || taken.Contains(i)) continue;
					var msg = Serializer.Deserialize<T>(new MemoryStream(received[i].body));
					if (match == null || match(msg)) { taken.Add(i); return msg; }
				}
				var left = end - DateTime.Now;
				// Replies that fail the match stay unconsumed. left is checked first so Wait never
				// gets a non-positive timeout, and each wake rescans from the start.
				Assert.True(left > TimeSpan.Zero && Monitor.Wait(received, left), "no reply " + service);
			}
	}

	// Every reply of the service received so far.
	public List<T> All<T>(int service)
	{
		lock (received) return received.Where(r => r.service == service).Select(r => Serializer.Deserialize<T>(new MemoryStream(r.body))).ToList();
	}

	void Receive()
	{
		var stream = client.GetStream();
		var head = new byte[10];
		try
		{
			while (true)
			{
				stream.ReadExactly(head, 0, 10);
				// Reply headers are 10 bytes, with the service at offset 2 and the size at offset
				// 6, both big-endian. The first two bytes are not read.
				int service = Int(head, 2), size = Int(head, 6);
				var body = new byte[size];
				stream.ReadExactly(body, 0, size);
				lock (received)
				{
					received.Add((service, body));
					Monitor.PulseAll(received);
				}
			}
		}
		catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is EndOfStreamException) { }
	}

	static int Int(byte[] b, int at) => b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];

	public void Dispose() => client.Close();
}
