// Stand-in for Unity's networking (UnityEngine.Networking, UNet high-level API). A manager runs one session at a
// time, as host or as client of a match of the matchmaker stand-in (UnityEngine.Networking.Match.cs). The link
// between the host and a client is a TCP connection on this machine (localhost, a port the host's system picks,
// which the match tells the client), one line a message. Starting a session spawns the player objects from
// playerPrefab on both sides and calls their OnStartServer/OnStartClient/OnStartLocalPlayer. As Unity's build step
// makes them (here stubs/Weaver), a [Command] called on a client runs on the host, and a [ClientRpc] called on the
// host runs on every client and on the host. A link that closes (the other copy quits, drops or ends) reaches
// OnServerDisconnect / OnClientDisconnect. The frame loop reads the links every frame; while a link is open, the
// loop is idle only once the other copy has answered too (it waits for it with the clock standing still).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine.Networking.Match;
using UnityEngine.Networking.Types;

namespace UnityEngine.Networking
{
	[AttributeUsage(AttributeTargets.Method)] public class CommandAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public class ClientRpcAttribute : Attribute { }

	/// <summary>
	/// One end of a link between a client and a server (the host's own client has no socket). Its messages, a line each:
	/// "hello NODE" (client to host), "spawn NETID LOCAL" (host to client), "call NETID METHOD ARGUMENTS..." and
	/// "done COUNT" (both ways; COUNT messages were handled and the sender is idle again).
	/// </summary>
	public class NetworkConnection
	{
		internal readonly NetworkManager manager;
		internal NodeID node;
		internal bool closed;
		internal int unanswered, received;
		internal readonly List<GameObject> players = new List<GameObject>();
		readonly TcpClient socket;
		readonly StreamWriter writer;

		internal NetworkConnection(NetworkManager manager, TcpClient socket)
		{
			this.manager = manager;
			this.socket = socket;
			if (socket == null) return;
			writer = new StreamWriter(socket.GetStream()) { AutoFlush = true, NewLine = "\n" };
			var reader = new StreamReader(socket.GetStream());
			new Thread(() =>
			{
				try { for (string line; (line = reader.ReadLine()) != null;) manager.inbox.Enqueue((this, line)); }
				catch (Exception) { }
				manager.inbox.Enqueue((this, null));
			}) { IsBackground = true }.Start();
		}

		internal bool remote => socket != null;

		internal void Send(params string[] words)
		{
			if (closed || writer == null) return;
			try { writer.WriteLine(string.Join("\t", words)); }
			catch (IOException) { return; }
			if (words[0] != "done") unanswered++;
		}

		internal void Close()
		{
			closed = true;
			socket?.Close();
		}

		/// <summary>The side that owns the link hears of its loss at the next frame; the other copy, as soon as it reads it.</summary>
		public void Disconnect()
		{
			if (closed) return;
			Close();
			Runtime.Later(() => manager.Lost(this));
		}
	}

	public class NetworkBehaviour : MonoBehaviour
	{
		/// <summary>True on the host for every player object, false on a client.</summary>
		public bool isServer { get; internal set; }
		public bool isLocalPlayer { get; internal set; }
		public NetworkConnection connectionToServer { get; internal set; }
		internal NetworkManager manager;
		internal uint netId;
		static NetworkBehaviour arriving;
		static string arrivingMethod;

		public virtual void OnStartServer() { }
		public virtual void OnStartClient() { }
		public virtual void OnStartLocalPlayer() { }

		/// <summary>
		/// Not a Unity API: the first step of every [Command] and [ClientRpc] method, put there by the build step
		/// (stubs/Weaver). True when the call is not to run here: a Command called on a client is sent to the host; a
		/// ClientRpc called on the host is sent to the clients and runs here too, one called on a client runs nowhere.
		/// A call that the link delivers runs here.
		/// </summary>
		public static bool Forward(NetworkBehaviour target, string method, object[] args)
		{
			if (ReferenceEquals(arriving, target) && arrivingMethod == method) { arriving = null; return false; }
			NetworkManager m = target.manager;
			if (m == null) return false;
			bool command = Runtime.FindMethod(target.GetType(), method, args.Length).IsDefined(typeof(CommandAttribute), false);
			string[] words = new[] { "call", target.netId.ToString(CultureInfo.InvariantCulture), method }.Concat(args.Select(Encode)).ToArray();
			if (target.isServer)
			{
				if (!command) foreach (NetworkConnection c in m.clients.Where(c => c.players.Count > 0)) c.Send(words);
				return false;
			}
			if (command) m.client?.Send(words);
			return true;
		}

		/// <summary>A call the link delivered: its arguments read back by the method's parameter types, then run here.</summary>
		internal void Deliver(MethodInfo method, string[] args)
		{
			object[] values = method.GetParameters().Select((p, i) => Decode(i < args.Length ? args[i] : "", p.ParameterType)).ToArray();
			arriving = this;
			arrivingMethod = method.Name;
			Runtime.Catch(() => method.Invoke(this, values));
			arriving = null;
		}

		static string Encode(object v) => v switch
		{
			null => "",
			string s => Uri.EscapeDataString(s),
			bool b => b ? "1" : "0",
			int[] a => string.Join(",", a),
			Enum e => Convert.ToInt64(e).ToString(CultureInfo.InvariantCulture),
			IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
			_ => throw new NotSupportedException("UNet cannot send a " + v.GetType().Name),
		};

		static object Decode(string s, Type t) =>
			t == typeof(string) ? Uri.UnescapeDataString(s)
			: t == typeof(bool) ? s == "1"
			: t == typeof(int[]) ? s.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(x => int.Parse(x, CultureInfo.InvariantCulture)).ToArray()
			: t.IsEnum ? Enum.ToObject(t, long.Parse(s, CultureInfo.InvariantCulture))
			: Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
	}

	public class NetworkManager : MonoBehaviour
	{
		public static NetworkManager singleton;
		public GameObject playerPrefab;
		public string matchHost = "";
		public int matchPort = 443;
		public NetworkMatch matchMaker;
		internal NetworkConnection client;                                                   // this side's link to its server (the host's own has no socket)
		internal readonly List<NetworkConnection> clients = new List<NetworkConnection>();   // the host's links to remote clients
		internal readonly ConcurrentQueue<(NetworkConnection from, string line)> inbox = new ConcurrentQueue<(NetworkConnection, string)>();   // null: the link closed
		readonly Dictionary<uint, GameObject> spawned = new Dictionary<uint, GameObject>();
		uint nextNetId = 1;
		TcpListener listener;
		MatchEntry hosted;
		static readonly List<NetworkManager> live = new List<NetworkManager>();

		void Awake()
		{
			singleton = this;
			live.Add(this);
			Runtime.AddTimer(() => { if (destroyed) return false; Pump(); return true; }, true);
		}

		void OnDestroy()
		{
			End();
			live.Remove(this);
			if (ReferenceEquals(singleton, this)) singleton = null;
		}

		/// <summary>Only kept: no matchmaking service is contacted.</summary>
		public void SetMatchHost(string newHost, int port, bool https) { matchHost = newHost; matchPort = port; }
		public void StartMatchMaker() => matchMaker = new NetworkMatch { owner = this };
		/// <summary>Answers already asked for still arrive.</summary>
		public void StopMatchMaker() => matchMaker = null;

		/// <summary>Serves the match on a port of this machine and joins it: the local player (isServer) is spawned at once, a remote client's player when it connects.</summary>
		public void StartHost(MatchInfo info)
		{
			End();
			listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			hosted = MatchEntry.Load(info.networkId);
			if (hosted != null)
			{
				hosted.port = ((IPEndPoint)listener.LocalEndpoint).Port;
				hosted.Save();
			}
			client = new NetworkConnection(this, null) { node = info.nodeId };
			Spawn(client, true, true, nextNetId++);
		}

		/// <summary>Connects to the match's host: the host's player and then the local player are spawned once it answers. No host to reach: the connection is lost at the next frame.</summary>
		public void StartClient(MatchInfo info)
		{
			End();
			MatchEntry m = MatchEntry.Load(info.networkId);
			TcpClient socket = null;
			try { if (m != null) socket = new TcpClient(IPAddress.Loopback.ToString(), m.port); }
			catch (SocketException) { }
			client = new NetworkConnection(this, socket) { node = info.nodeId };
			if (socket == null) client.Disconnect();
			else client.Send("hello", ((ushort)info.nodeId).ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>Ends the session without callbacks: its player objects are destroyed, its links close, and a match it hosts is gone.</summary>
		public void StopHost() => End();
		public void StopClient() => End();

		public virtual void OnClientError(NetworkConnection conn, int errorCode) { }
		/// <summary>A remote client left: its player objects are destroyed.</summary>
		public virtual void OnServerDisconnect(NetworkConnection conn) => DestroyPlayers(conn);
		/// <summary>The link to the server was lost: the client stops.</summary>
		public virtual void OnClientDisconnect(NetworkConnection conn) => StopClient();

		GameObject Spawn(NetworkConnection owner, bool server, bool local, uint netId)
		{
			if (playerPrefab == null) { Debug.LogError("NetworkManager: no playerPrefab to spawn"); return null; }
			GameObject p = Instantiate(playerPrefab);
			owner.players.Add(p);
			spawned[netId] = p;
			NetworkBehaviour[] views = p.GetComponentsInChildren<NetworkBehaviour>(true);
			foreach (var v in views) { v.isServer = server; v.isLocalPlayer = local; v.connectionToServer = client; v.manager = this; v.netId = netId; }
			if (server) foreach (var v in views) v.OnStartServer();
			foreach (var v in views) v.OnStartClient();
			if (local) foreach (var v in views) v.OnStartLocalPlayer();
			return p;
		}

		static void DestroyPlayers(NetworkConnection c)
		{
			foreach (var p in c.players) DestroyImmediate(p);
			c.players.Clear();
		}

		/// <summary>New links and the messages that came since the last frame.</summary>
		void Pump()
		{
			while (listener != null && listener.Pending()) clients.Add(new NetworkConnection(this, listener.AcceptTcpClient()));
			while (!destroyed && inbox.TryDequeue(out var message))
			{
				NetworkConnection c = message.from;
				if (c.closed) continue;
				if (message.line == null) { c.Close(); Lost(c); continue; }
				string[] w = message.line.Split('\t');
				if (w[0] == "done") { c.unanswered -= int.Parse(w[1], CultureInfo.InvariantCulture); continue; }
				c.received++;
				Runtime.Changed();   // news counts as something moving: the frames it starts run before idle is told
				uint id = w.Length > 1 && uint.TryParse(w[1], NumberStyles.None, CultureInfo.InvariantCulture, out uint n) ? n : 0;
				if (w[0] == "hello") Accept(c, (NodeID)id);
				else if (w[0] == "spawn") Spawn(c, false, w[2] == "1", id);
				else if (w[0] == "call" && spawned.TryGetValue(id, out GameObject g) && g)
					foreach (var b in g.GetComponents<NetworkBehaviour>())
						if (Runtime.FindMethod(b.GetType(), w[2], w.Length - 3) is MethodInfo m) { b.Deliver(m, w.Skip(3).ToArray()); break; }
			}
		}

		/// <summary>A remote client said hello: its player is spawned here, and it is told of every player, its own last.</summary>
		void Accept(NetworkConnection c, NodeID node)
		{
			c.node = node;
			uint id = nextNetId++;
			foreach (uint other in spawned.Keys) c.Send("spawn", other.ToString(CultureInfo.InvariantCulture), "0");
			c.Send("spawn", id.ToString(CultureInfo.InvariantCulture), "1");
			Spawn(c, true, false, id);
		}

		/// <summary>A node left the match this manager hosts: its links are lost (all of them when it is the host's).</summary>
		internal void Dropped(MatchEntry m, NodeID node)
		{
			if (hosted?.id != m.id) return;
			foreach (var c in clients.Where(c => node == hosted.hostNode || c.node == node).ToList())
			{
				c.Close();
				Lost(c);
			}
		}

		internal void Lost(NetworkConnection c)
		{
			if (destroyed) return;
			if (c == client) { End(); OnClientDisconnect(c); }
			else if (clients.Remove(c))
			{
				foreach (uint id in spawned.Where(s => c.players.Any(p => ReferenceEquals(p, s.Value))).Select(s => s.Key).ToList()) spawned.Remove(id);
				if (hosted != null && c.node != NodeID.Invalid) MatchEntry.Load(hosted.id)?.Leave(c.node);
				OnServerDisconnect(c);
			}
		}

		void End()
		{
			var links = new List<NetworkConnection>(clients);
			if (client != null) links.Add(client);
			client = null;
			clients.Clear();
			foreach (var c in links)
			{
				c.Close();
				DestroyPlayers(c);
			}
			spawned.Clear();
			listener?.Stop();
			listener = null;
			if (hosted != null) MatchEntry.Load(hosted.id)?.Leave(hosted.hostNode);
			hosted = null;
		}

		/// <summary>Not a Unity API: true when the other copy of an online game has news for this one (a message or a new link).</summary>
		static bool HasNews => live.Any(m => !m.inbox.IsEmpty || (m.listener?.Pending() ?? false));

		/// <summary>
		/// Not a Unity API: true when an online game needs frames run here while the user types nothing: the other copy sent
		/// something, or the frames stopped before this copy was idle (it may still deal or move what the other copy waits for).
		/// </summary>
		public static bool NeedsFrames => HasNews || (stoppedEarly && live.Any(m => m.client != null && !m.destroyed));
		static bool stoppedEarly;

		/// <summary>For the frame loop, when it stops running frames: the other copy is told what has been handled; early: this copy was not idle yet.</summary>
		internal static void Stopped(bool early)
		{
			stoppedEarly = early;
			Settled(false);
		}

		/// <summary>
		/// For the frame loop, once nothing here moves: the other copy is told that what it sent has been handled; true
		/// when it has answered all this side sent, else (when asked to wait) false once news comes, in real time.
		/// </summary>
		internal static bool Settled(bool wait)
		{
			var links = live.SelectMany(m => m.clients.Append(m.client)).Where(c => c != null && !c.closed && c.remote).ToList();
			foreach (var c in links.Where(c => c.received > 0))
			{
				c.Send("done", c.received.ToString(CultureInfo.InvariantCulture));
				c.received = 0;
			}
			if (!wait || links.All(c => c.unanswered <= 0)) return true;
			var clock = Stopwatch.StartNew();
			while (!HasNews)
			{
				if (clock.Elapsed.TotalSeconds > 30) return true;   // the other copy is stuck: go on without it
				Thread.Sleep(1);
			}
			return false;
		}
	}
}
