// Stand-in for the game server, which can't be had: a plain console program, not the real server.
// It listens on the loopback address only, reads requests framed as K2Socket1 writes them, frames
// replies as K2Socket1.ProcessReceiveData reads them, and keeps its state in memory (accounts and
// game tables from serverdata.txt beside it). The services it answers are in Services.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ProtoBuf.Meta;

namespace GameServerStandIn
{
	public class Account
	{
		public int Id, Gender;
		public string Username, Password, ScreenName, Mobile;
		public long Balance;
	}

	public class Table
	{
		public int Id, MaxPlayer;
		public string GameCode, Password;
		public long Blind;
		public bool Quick;
		// The first player is the host.
		public List<Session> Players = new List<Session>();
		public Session Host => Players.FirstOrDefault();
		// The players who are ready for the next hand.
		public HashSet<Session> Ready = new HashSet<Session>();
		public GameServer.TableGame Game;
	}

	// One connection of a client.
	public class Session
	{
		public int Id, Seed, Seat;
		public Account User;
		public Table Table;
		internal TcpClient Client;
		readonly object sendLock = new object();

		// Reply frame: 2-byte tag, big-endian service id, big-endian body size, protobuf body.
		public void Send(int service, object msg)
		{
			var ms = new MemoryStream();
			if (msg != null) RuntimeTypeModel.Default.Serialize(ms, msg);
			byte[] body = ms.ToArray(), frame = new byte[10 + body.Length];
			Encoding.ASCII.GetBytes(GameServer.ReplyTag, 0, 2, frame, 0);
			for (int i = 0; i < 4; i++)
			{
				frame[2 + i] = (byte)(service >> (24 - 8 * i));
				frame[6 + i] = (byte)(body.Length >> (24 - 8 * i));
			}
			body.CopyTo(frame, 10);
			try { lock (sendLock) Client.GetStream().Write(frame, 0, frame.Length); }
			catch (Exception e) { GameServer.Log($"#{Id} send {service} failed: {e.Message}"); }
			if (service != 253) GameServer.Log($"#{Id} -> {service} ({body.Length} bytes)");
		}
	}

	public partial class GameServer
	{
		public const string RequestTag = "CALRELIO", ReplyTag = "CA";
		public int Port { get; private set; }
		readonly object gate = new object();
		readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
		// game code -> seats, then the blinds of the six tables of the table screen
		readonly Dictionary<string, long[]> games = new Dictionary<string, long[]>();
		readonly List<Table> tables = new List<Table>();
		readonly List<Session> sessions = new List<Session>();
		// Shuffles the decks; a data line "seed N" makes the deals repeatable (tests).
		internal Random deal = new Random();
		// The other lines of the data file, by their first word (their kind).
		readonly List<string[]> data = new List<string[]>();
		TcpListener listener;
		Timer pinger;
		int nextSession, nextTable;

		public static void Main(string[] args)
		{
			int i = Array.IndexOf(args, "--port"), d = Array.IndexOf(args, "--data");
			var server = new GameServer();
			server.Start(i >= 0 && i + 1 < args.Length ? int.Parse(args[i + 1]) : 7100, d >= 0 && d + 1 < args.Length ? args[d + 1] : null);
			Console.WriteLine($"Game server stand-in listening on {IPAddress.Loopback}:{server.Port}");
			Thread.Sleep(Timeout.Infinite);
		}

		// Port 0 picks a free port; Port then holds the bound one.
		public void Start(int port, string dataFile = null)
		{
			Load(dataFile ?? Path.Combine(AppContext.BaseDirectory, "serverdata.txt"));
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			new Thread(AcceptLoop) { IsBackground = true }.Start();
			// The server pings; the client's InputHandler answers with SendPong (253).
			pinger = new Timer(_ => { foreach (var s in Snapshot()) s.Send(253, null); }, null, 15000, 15000);
		}

		public void Stop()
		{
			pinger?.Dispose();
			listener?.Stop();
			foreach (var s in Snapshot()) s.Client.Close();
		}

		public static void Log(string msg) => Console.Error.WriteLine("[server] " + msg);

		Session[] Snapshot() { lock (gate) return sessions.ToArray(); }

		// The data file's lines of a kind, without the kind.
		IEnumerable<string[]> Data(string kind) => data.Where(f => f[0] == kind).Select(f => f[1..]);

		// Runs the action under the server's lock after the given seconds (rounds, timeouts).
		void Later(double seconds, Action action) => System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(seconds)).ContinueWith(_ =>
		{
			lock (gate)
			{
				try { action(); }
				catch (Exception e) { Log("timed step failed: " + e.Message); }
			}
		});

		void Load(string file)
		{
			accounts.Clear();
			games.Clear();
			data.Clear();
			foreach (var line in File.ReadAllLines(file))
			{
				var f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				if (f.Length == 7 && f[0] == "user")
					Add(new Account { Username = f[1], Password = f[2], ScreenName = f[3], Balance = long.Parse(f[4]), Gender = int.Parse(f[5]), Mobile = f[6] == "-" ? null : f[6] });
				else if (f.Length == 9 && f[0] == "game")
					games[f[1]] = f.Skip(2).Select(long.Parse).ToArray();
				else if (f.Length > 0 && !f[0].StartsWith("#"))
					data.Add(f);
			}
			foreach (var f in Data("seed")) deal = new Random(int.Parse(f[0]));
		}

		void Add(Account a)
		{
			a.Id = accounts.Count + 1;
			accounts[a.Username] = a;
		}

		void AcceptLoop()
		{
			try
			{
				while (true)
				{
					var s = new Session { Client = listener.AcceptTcpClient(), Id = Interlocked.Increment(ref nextSession) };
					lock (gate) sessions.Add(s);
					Log($"#{s.Id} connected");
					new Thread(() => Serve(s)) { IsBackground = true }.Start();
				}
			}
			catch (Exception e) when (e is SocketException || e is ObjectDisposedException) { }
		}

		// Request frame: the 8 bytes of RequestTag, big-endian service id, big-endian body size, body.
		void Serve(Session s)
		{
			var head = new byte[16];
			try
			{
				var stream = s.Client.GetStream();
				while (true)
				{
					stream.ReadExactly(head, 0, 16);
					int service = Int(head, 8), size = Int(head, 12);
					if (Encoding.ASCII.GetString(head, 0, 8) != RequestTag || size < 0 || size > 1000000) break;
					var body = new byte[size];
					stream.ReadExactly(body, 0, size);
					if (service != 253) Log($"#{s.Id} <- {service} ({size} bytes)");
					lock (gate)
					{
						try { Handle(s, service, body); }
						catch (Exception e) { Log($"#{s.Id} service {service} failed: {e.Message}"); }
					}
				}
			}
			catch (Exception e) when (e is IOException || e is EndOfStreamException || e is ObjectDisposedException || e is InvalidOperationException) { }
			lock (gate)
			{
				// A player of a running hand keeps the seat for a new login (the game's Keeps).
				if (s.Table?.Game.Keeps(s) != true) Logout(s);
				sessions.Remove(s);
			}
			s.Client.Close();
			Log($"#{s.Id} closed");
		}

		static int Int(byte[] b, int at) => b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
	}
}
