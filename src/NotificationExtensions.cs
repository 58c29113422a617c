/*
 * Extension methods on any object that forward posting and observing calls to the
 * NotificationCenter singleton. PostNotification passes the calling object as the sender, while
 * AddObserver and RemoveObserver ignore the object they are called on and pass only the handler,
 * name and optional sender filter.
 */
using System;
using UnityEngine;

public static class NotificationExtensions
{
	public static void PostNotification(this object obj, string notificationName)
	{
		NotificationCenter.instance.PostNotification(notificationName, obj);
	}

	public static void PostNotification(this object obj, string notificationName, object e)
	{
		NotificationCenter.instance.PostNotification(notificationName, obj, e);
	}

	/// <summary>
	/// obj is not forwarded, so this.AddObserver(...) registers exactly as a direct call on the
	/// center would.
	/// </summary>
	public static void AddObserver(this object obj, Action<object, object> handler, string notificationName)
	{
		NotificationCenter.instance.AddObserver(handler, notificationName);
	}

	public static void AddObserver(this object obj, Action<object, object> handler, string notificationName, object sender)
	{
		NotificationCenter.instance.AddObserver(handler, notificationName, sender);
	}

	public static void RemoveObserver(this object obj, Action<object, object> handler, string notificationName)
	{
		NotificationCenter.instance.RemoveObserver(handler, notificationName);
	}

	public static void RemoveObserver(this object obj, Action<object, object> handler, string notificationName, object sender)
	{
		NotificationCenter.instance.RemoveObserver(handler, notificationName, sender);
	}
}
