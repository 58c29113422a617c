// Stand-in for Unity's matchmaker service (UnityEngine.Networking.Match, UNet): in-process, no sockets.
// Matches live in memory for the process; create, list, join, drop and set-attributes answer through their
// callbacks at the next frame. A NetworkMatch that no NetworkManager started plays the other device:
// its matches are hosted elsewhere, and its joins connect a remote client to a host in this process.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Networking.Types;

namespace UnityEngine.Networking.Types
{
	public enum NetworkID : ulong { Invalid = ulong.MaxValue }
	public enum NodeID : ushort { Invalid = 0 }
}

namespace UnityEngine.Networking.Match
{
	public class MatchInfo
	{
		public NetworkID networkId { get; internal set; }
		public NodeID nodeId { get; internal set; }
		public int domain { get; internal set; }
	}

	public class MatchInfoSnapshot
	{
		public NetworkID networkId { get; internal set; }
		public string name { get; internal set; }
		public bool isPrivate { get; internal set; }
	}

	/// <summary>A match as the service keeps it.</summary>
	internal class MatchEntry
	{
		internal NetworkID id;
		internal string name, password;
		internal int size, domain;
		internal bool listed;
		internal NodeID hostNode;
		internal readonly List<NodeID> nodes = new List<NodeID>();
		internal NetworkManager host;                                                    // the manager of this process that serves it, if any
		internal readonly List<NetworkConnection> links = new List<NetworkConnection>(); // the links of this process made through it

		/// <summary>A node leaves: the links of that node are lost. The host leaving ends the match and every link but its own local one.</summary>
		internal void Leave(NodeID node)
		{
			nodes.Remove(node);
			bool hostLeft = node == hostNode;
			if (hostLeft) NetworkMatch.matches.Remove(this);
			foreach (var c in links.ToList())
				if (hostLeft ? !(c.toServer && c.node == hostNode) : c.node == node) c.Disconnect();
		}
	}

	public class NetworkMatch
	{
		public delegate void BasicResponseDelegate(bool success, string extendedInfo);
		public delegate void DataResponseDelegate<T>(bool success, string extendedInfo, T responseData);

		internal static readonly List<MatchEntry> matches = new List<MatchEntry>();
		static ulong nextMatch = 1;
		static ushort nextNode = 1;
		internal NetworkManager owner;

		/// <summary>Not a Unity API: while set, the service fails every request with this text.</summary>
		public static string ServiceError;
		/// <summary>Not a Unity API: forgets every match and the error, for a fresh start.</summary>
		public static void Reset() { matches.Clear(); ServiceError = null; }

		internal static MatchEntry Find(NetworkID id) => matches.FirstOrDefault(m => m.id == id);

		/// <summary>The answer comes at the next frame, unless the manager that asked is gone with its scene.</summary>
		void Answer(Action answer) => Runtime.Later(() => { if (ReferenceEquals(owner, null) || !owner.destroyed) answer(); });

		/// <summary>The creator is the match's first member (its host node).</summary>
		public void CreateMatch(string matchName, uint matchSize, bool matchAdvertise, string matchPassword, string publicClientAddress, string privateClientAddress, int eloScoreForMatch, int requestDomain, DataResponseDelegate<MatchInfo> callback) => Answer(() =>
		{
			if (ServiceError != null) { callback(false, ServiceError, null); return; }
			var m = new MatchEntry { id = (NetworkID)nextMatch++, name = matchName, size = (int)matchSize, listed = matchAdvertise, password = matchPassword ?? "", domain = requestDomain, hostNode = (NodeID)nextNode++ };
			m.nodes.Add(m.hostNode);
			matches.Add(m);
			callback(true, "", new MatchInfo { networkId = m.id, nodeId = m.hostNode, domain = requestDomain });
		});

		/// <summary>The listed matches of the domain, those with a password marked private; a failure answers an empty list.</summary>
		public void ListMatches(int startPageNumber, int resultPageSize, string matchNameFilter, bool filterOutPrivateMatchesFromResults, int eloScoreTarget, int requestDomain, DataResponseDelegate<List<MatchInfoSnapshot>> callback) => Answer(() =>
		{
			if (ServiceError != null) { callback(false, ServiceError, new List<MatchInfoSnapshot>()); return; }
			callback(true, "", matches
				.Where(m => m.listed && m.domain == requestDomain && (string.IsNullOrEmpty(matchNameFilter) || m.name.IndexOf(matchNameFilter, StringComparison.OrdinalIgnoreCase) >= 0))
				.Where(m => !filterOutPrivateMatchesFromResults || m.password.Length == 0)
				.Skip(startPageNumber * resultPageSize).Take(resultPageSize)
				.Select(m => new MatchInfoSnapshot { networkId = m.id, name = m.name, isPrivate = m.password.Length > 0 }).ToList());
		});

		/// <summary>Fails when the match is gone, the password differs or the match is full (the failure's info still names the match asked for).
		/// Joining a match that a manager of this process hosts, from anywhere but that manager, connects a remote client to it.</summary>
		public void JoinMatch(NetworkID netId, string matchPassword, string publicClientAddress, string privateClientAddress, int eloScoreForClient, int requestDomain, DataResponseDelegate<MatchInfo> callback) => Answer(() =>
		{
			MatchEntry m = Find(netId);
			string error = ServiceError ?? (m == null ? "Match not found" : m.password != (matchPassword ?? "") ? "Wrong password" : m.nodes.Count >= m.size ? "Match is full" : null);
			if (error != null) { callback(false, error, new MatchInfo { networkId = netId, domain = requestDomain }); return; }
			var info = new MatchInfo { networkId = m.id, nodeId = (NodeID)nextNode++, domain = m.domain };
			m.nodes.Add(info.nodeId);
			callback(true, "", info);
			if (m.host != null && m.host != owner) m.host.Accept(m, info.nodeId);
		});

		/// <summary>The node leaves the match; the host's node leaving ends it. The links of this process through that node are lost at the next frame.</summary>
		public void DropConnection(NetworkID netId, NodeID dropNodeId, int requestDomain, BasicResponseDelegate callback) => Answer(() =>
		{
			MatchEntry m = Find(netId);
			string error = ServiceError ?? (m == null || !m.nodes.Contains(dropNodeId) ? "Match or node not found" : null);
			if (error != null) { callback(false, error); return; }
			m.Leave(dropNodeId);
			callback(true, "");
		});

		/// <summary>An unlisted match is left out of ListMatches but can still be joined.</summary>
		public void SetMatchAttributes(NetworkID networkId, bool isListed, int requestDomain, BasicResponseDelegate callback) => Answer(() =>
		{
			MatchEntry m = Find(networkId);
			string error = ServiceError ?? (m == null ? "Match not found" : null);
			if (error != null) { callback(false, error); return; }
			m.listed = isListed;
			callback(true, "");
		});
	}
}
