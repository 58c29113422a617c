// Stand-in for Unity's matchmaker service (UnityEngine.Networking.Match, UNet): no service is contacted.
// Matches are kept where every copy of the program on this machine sees them: one file a match in the folder
// that UNITY_MATCHES_DIR names (else "unity-standin-matches" in the temp folder), holding its name, password,
// size, listing, domain and nodes, and the process and local port of its host; a match whose host process has
// ended is gone. Create, list, join, drop and set-attributes answer through their callbacks at the next frame.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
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

	/// <summary>A match as the service keeps it: a file of "key=value" lines.</summary>
	internal class MatchEntry
	{
		internal NetworkID id;
		internal string name = "", password = "";
		internal int size, domain, pid, port;
		internal bool listed;
		internal NodeID hostNode = (NodeID)1;
		internal List<NodeID> nodes = new List<NodeID>();

		static string Folder => Environment.GetEnvironmentVariable("UNITY_MATCHES_DIR") ?? Path.Combine(Path.GetTempPath(), "unity-standin-matches");
		static string FileOf(NetworkID id) => Path.Combine(Folder, (ulong)id + ".match");

		/// <summary>Every match whose host still runs; the files of the others are removed.</summary>
		internal static IEnumerable<MatchEntry> All() => Directory.Exists(Folder)
			? Directory.GetFiles(Folder, "*.match").Select(f => ulong.TryParse(Path.GetFileNameWithoutExtension(f), out ulong id) ? Load((NetworkID)id) : null).Where(m => m != null).ToList()
			: Enumerable.Empty<MatchEntry>();

		/// <summary>The match, or null when there is none or its host process has ended.</summary>
		internal static MatchEntry Load(NetworkID id)
		{
			string path = FileOf(id);
			if (!File.Exists(path)) return null;
			var v = File.ReadAllLines(path).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => Uri.UnescapeDataString(l.Substring(l.IndexOf('=') + 1)));
			var m = new MatchEntry
			{
				id = id, name = v["name"], password = v["password"], size = int.Parse(v["size"]), domain = int.Parse(v["domain"]), pid = int.Parse(v["pid"]), port = int.Parse(v["port"]),
				listed = v["listed"] == "1", hostNode = (NodeID)ushort.Parse(v["host"]), nodes = v["nodes"].Split(',', StringSplitOptions.RemoveEmptyEntries).Select(n => (NodeID)ushort.Parse(n)).ToList(),
			};
			if (HostRuns(m.pid)) return m;
			File.Delete(path);
			return null;
		}

		static bool HostRuns(int pid)
		{
			try { return !Process.GetProcessById(pid).HasExited; }
			catch (ArgumentException) { return false; }
		}

		/// <summary>Writes the match whole (a copy reading it meanwhile sees the old one or the new).</summary>
		internal void Save()
		{
			Directory.CreateDirectory(Folder);
			string path = FileOf(id), temp = path + "." + Environment.ProcessId;
			File.WriteAllLines(temp, new[] { ("name", name), ("password", password), ("size", size.ToString()), ("domain", domain.ToString()), ("pid", pid.ToString()), ("port", port.ToString()),
				("listed", listed ? "1" : "0"), ("host", ((ushort)hostNode).ToString()), ("nodes", string.Join(",", nodes.Select(n => (ushort)n))) }.Select(p => p.Item1 + "=" + Uri.EscapeDataString(p.Item2)));
			File.Move(temp, path, true);
		}

		/// <summary>A node leaves; the host's node leaving ends the match.</summary>
		internal void Leave(NodeID node)
		{
			nodes.Remove(node);
			if (node == hostNode) File.Delete(FileOf(id));
			else Save();
		}
	}

	public class NetworkMatch
	{
		public delegate void BasicResponseDelegate(bool success, string extendedInfo);
		public delegate void DataResponseDelegate<T>(bool success, string extendedInfo, T responseData);

		internal NetworkManager owner;

		/// <summary>The answer comes at the next frame, unless the manager that asked is gone with its scene.</summary>
		void Answer(Action answer) => Runtime.Later(() => { if (ReferenceEquals(owner, null) || !owner.destroyed) answer(); });

		/// <summary>The creator, this process, is the match's first member (its host node).</summary>
		public void CreateMatch(string matchName, uint matchSize, bool matchAdvertise, string matchPassword, string publicClientAddress, string privateClientAddress, int eloScoreForMatch, int requestDomain, DataResponseDelegate<MatchInfo> callback) => Answer(() =>
		{
			var m = new MatchEntry { id = (NetworkID)(ulong)System.Random.Shared.NextInt64(1, long.MaxValue), name = matchName, size = (int)matchSize, listed = matchAdvertise, password = matchPassword ?? "", domain = requestDomain, pid = Environment.ProcessId };
			m.nodes.Add(m.hostNode);
			m.Save();
			callback(true, "", new MatchInfo { networkId = m.id, nodeId = m.hostNode, domain = requestDomain });
		});

		/// <summary>The listed matches of the domain, those with a password marked private.</summary>
		public void ListMatches(int startPageNumber, int resultPageSize, string matchNameFilter, bool filterOutPrivateMatchesFromResults, int eloScoreTarget, int requestDomain, DataResponseDelegate<List<MatchInfoSnapshot>> callback) => Answer(() =>
		{
			callback(true, "", MatchEntry.All()
				.Where(m => m.listed && m.domain == requestDomain && (string.IsNullOrEmpty(matchNameFilter) || m.name.IndexOf(matchNameFilter, StringComparison.OrdinalIgnoreCase) >= 0))
				.Where(m => !filterOutPrivateMatchesFromResults || m.password.Length == 0)
				.OrderBy(m => m.name).Skip(startPageNumber * resultPageSize).Take(resultPageSize)
				.Select(m => new MatchInfoSnapshot { networkId = m.id, name = m.name, isPrivate = m.password.Length > 0 }).ToList());
		});

		/// <summary>Fails when the match is gone, the password differs or the match is full (the failure's info still names the match asked for).</summary>
		public void JoinMatch(NetworkID netId, string matchPassword, string publicClientAddress, string privateClientAddress, int eloScoreForClient, int requestDomain, DataResponseDelegate<MatchInfo> callback) => Answer(() =>
		{
			MatchEntry m = MatchEntry.Load(netId);
			string error = m == null ? "Match not found" : m.password != (matchPassword ?? "") ? "Wrong password" : m.nodes.Count >= m.size ? "Match is full" : null;
			if (error != null) { callback(false, error, new MatchInfo { networkId = netId, domain = requestDomain }); return; }
			var info = new MatchInfo { networkId = m.id, nodeId = (NodeID)(m.nodes.Max(n => (ushort)n) + 1), domain = m.domain };
			m.nodes.Add(info.nodeId);
			m.Save();
			callback(true, "", info);
		});

		/// <summary>The node leaves the match; the host's node leaving ends it. The links that node had to a host here are lost.</summary>
		public void DropConnection(NetworkID netId, NodeID dropNodeId, int requestDomain, BasicResponseDelegate callback) => Answer(() =>
		{
			MatchEntry m = MatchEntry.Load(netId);
			if (m == null || !m.nodes.Contains(dropNodeId)) { callback(false, "Match or node not found"); return; }
			m.Leave(dropNodeId);
			owner?.Dropped(m, dropNodeId);
			callback(true, "");
		});

		/// <summary>An unlisted match is left out of ListMatches but can still be joined.</summary>
		public void SetMatchAttributes(NetworkID networkId, bool isListed, int requestDomain, BasicResponseDelegate callback) => Answer(() =>
		{
			MatchEntry m = MatchEntry.Load(networkId);
			if (m == null) { callback(false, "Match not found"); return; }
			m.listed = isListed;
			m.Save();
			callback(true, "");
		});
	}
}
