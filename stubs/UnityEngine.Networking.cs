// Stand-in for Unity's networking (UnityEngine.Networking, UNet high-level API): in-process, no sockets.
// A manager runs one session at a time, as host or as client of a match of the in-memory matchmaker
// (UnityEngine.Networking.Match.cs). Starting it spawns player objects from playerPrefab and calls their
// OnStartServer/OnStartClient/OnStartLocalPlayer; [Command] and [ClientRpc] methods run where they are called.
using System;
using System.Collections.Generic;
using UnityEngine.Networking.Match;
using UnityEngine.Networking.Types;

namespace UnityEngine.Networking
{
	[AttributeUsage(AttributeTargets.Method)] public class CommandAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public class ClientRpcAttribute : Attribute { }

	/// <summary>One end of a link between a client and a server, through a match. The side that owns it hears of its loss at the next frame.</summary>
	public class NetworkConnection
	{
		internal NetworkManager manager;
		internal MatchEntry match;
		internal NodeID node;
		internal bool toServer, closed;
		internal readonly List<GameObject> players = new List<GameObject>();

		public void Disconnect()
		{
			if (closed) return;
			closed = true;
			Runtime.Later(() => manager.Lost(this));
		}
	}

	public class NetworkBehaviour : MonoBehaviour
	{
		/// <summary>True on the host for every player object, false on a client.</summary>
		public bool isServer { get; internal set; }
		public bool isLocalPlayer { get; internal set; }
		public NetworkConnection connectionToServer { get; internal set; }
		public virtual void OnStartServer() { }
		public virtual void OnStartClient() { }
		public virtual void OnStartLocalPlayer() { }
	}

	public class NetworkManager : MonoBehaviour
	{
		public static NetworkManager singleton;
		public GameObject playerPrefab;
		public string matchHost = "";
		public int matchPort = 443;
		public NetworkMatch matchMaker;
		NetworkConnection client;                                                   // this side's link to its server (the host has one too)
		readonly List<NetworkConnection> clients = new List<NetworkConnection>();   // the host's links to remote clients
		MatchEntry hosted;

		void Awake() => singleton = this;
		void OnDestroy()
		{
			End();
			if (ReferenceEquals(singleton, this)) singleton = null;
		}

		/// <summary>Only kept: the matchmaker is in this process.</summary>
		public void SetMatchHost(string newHost, int port, bool https) { matchHost = newHost; matchPort = port; }
		public void StartMatchMaker() => matchMaker = new NetworkMatch { owner = this };
		/// <summary>Answers already asked for still arrive.</summary>
		public void StopMatchMaker() => matchMaker = null;

		/// <summary>Serves the match and joins it: the local player (isServer) is spawned at once. A remote client that joins the match later gets its player spawned here too.</summary>
		public void StartHost(MatchInfo info)
		{
			End();
			hosted = NetworkMatch.Find(info.networkId);
			if (hosted != null) hosted.host = this;
			Connect(info);
			Spawn(client, true, true);
		}

		/// <summary>Connects to the match's host: the host's player and then the local player are spawned at once. No such match: the connection is lost at the next frame.</summary>
		public void StartClient(MatchInfo info)
		{
			End();
			Connect(info);
			if (client.match == null) { client.Disconnect(); return; }
			if (client.match.host != this) Spawn(client, false, false);
			Spawn(client, false, true);
		}

		/// <summary>Ends the session without callbacks: its player objects are destroyed, its links close, and a match it hosts is gone.</summary>
		public void StopHost() => End();
		public void StopClient() => End();

		public virtual void OnClientError(NetworkConnection conn, int errorCode) { }
		/// <summary>A remote client left: its player objects are destroyed.</summary>
		public virtual void OnServerDisconnect(NetworkConnection conn) => DestroyPlayers(conn);
		/// <summary>The link to the server was lost: the client stops.</summary>
		public virtual void OnClientDisconnect(NetworkConnection conn) => StopClient();

		void Connect(MatchInfo info)
		{
			client = new NetworkConnection { manager = this, match = NetworkMatch.Find(info.networkId), node = info.nodeId, toServer = true };
			client.match?.links.Add(client);
		}

		void Spawn(NetworkConnection owner, bool server, bool local)
		{
			if (playerPrefab == null) { Debug.LogError("NetworkManager: no playerPrefab to spawn"); return; }
			GameObject p = Instantiate(playerPrefab);
			owner.players.Add(p);
			p.SetActive(true);
			NetworkBehaviour[] views = p.GetComponentsInChildren<NetworkBehaviour>(true);
			foreach (var v in views) { v.isServer = server; v.isLocalPlayer = local; v.connectionToServer = client; }
			if (server) foreach (var v in views) v.OnStartServer();
			foreach (var v in views) v.OnStartClient();
			if (local) foreach (var v in views) v.OnStartLocalPlayer();
		}

		static void DestroyPlayers(NetworkConnection c)
		{
			foreach (var p in c.players) DestroyImmediate(p);
			c.players.Clear();
		}

		/// <summary>A remote client's player, spawned on the host when the client joins the match it hosts.</summary>
		internal void Accept(MatchEntry m, NodeID node)
		{
			if (destroyed || hosted != m) return;
			var c = new NetworkConnection { manager = this, match = m, node = node };
			m.links.Add(c);
			clients.Add(c);
			Spawn(c, true, false);
		}

		internal void Lost(NetworkConnection c)
		{
			if (destroyed) return;
			if (c == client) { End(); OnClientDisconnect(c); }
			else if (clients.Remove(c))
			{
				c.match?.links.Remove(c);
				c.match?.Leave(c.node);
				OnServerDisconnect(c);
			}
		}

		void End()
		{
			var links = new List<NetworkConnection>(clients);
			if (client != null) links.Add(client);
			NetworkConnection own = client;
			client = null;
			clients.Clear();
			foreach (var c in links)
			{
				c.closed = true;
				c.match?.links.Remove(c);
				DestroyPlayers(c);
			}
			if (hosted != null) { hosted.host = null; hosted.Leave(hosted.hostNode); hosted = null; }
			else own?.match?.Leave(own.node);
		}
	}
}
