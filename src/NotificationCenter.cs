using System;
using System.Collections.Generic;

/// <summary>
/// One shared table of observers by notification name and sender. A post reaches the handlers
/// added for that sender and those added with no sender, each called with (sender, e). Handlers
/// added or removed while a post runs take effect from the next post.
/// </summary>
public class NotificationCenter
{
	public static readonly NotificationCenter instance = new NotificationCenter();

	// A null sender is kept under this key, since a dictionary key cannot be null.
	static readonly object anySender = new object();

	Dictionary<string, Dictionary<object, List<Action<object, object>>>> table = new Dictionary<string, Dictionary<object, List<Action<object, object>>>>();

	public void AddObserver(Action<object, object> handler, string notificationName, object sender = null)
	{
		if (handler == null || string.IsNullOrEmpty(notificationName))
			return;
		if (!table.ContainsKey(notificationName))
			table[notificationName] = new Dictionary<object, List<Action<object, object>>>();
		Dictionary<object, List<Action<object, object>>> bySender = table[notificationName];
		object key = sender ?? anySender;
		if (!bySender.ContainsKey(key))
			bySender[key] = new List<Action<object, object>>();
		if (!bySender[key].Contains(handler))
			bySender[key].Add(handler);
	}

	public void RemoveObserver(Action<object, object> handler, string notificationName, object sender = null)
	{
		if (handler == null || string.IsNullOrEmpty(notificationName) || !table.ContainsKey(notificationName))
			return;
		List<Action<object, object>> handlers;
		if (table[notificationName].TryGetValue(sender ?? anySender, out handlers))
			handlers.Remove(handler);
	}

	public void PostNotification(string notificationName, object sender = null, object e = null)
	{
		if (string.IsNullOrEmpty(notificationName) || !table.ContainsKey(notificationName))
			return;
		List<Action<object, object>> toCall = new List<Action<object, object>>();
		List<Action<object, object>> handlers;
		if (sender != null && table[notificationName].TryGetValue(sender, out handlers))
			toCall.AddRange(handlers);
		if (table[notificationName].TryGetValue(anySender, out handlers))
			toCall.AddRange(handlers);
		foreach (Action<object, object> handler in toCall)
			handler(sender, e);
	}
}
