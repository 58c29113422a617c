// Stand-in for the Unity engine (UnityEngine.Events): events that call their listeners in the order they were added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		internal readonly List<Delegate> calls = new List<Delegate>();
		/// <summary>The component whose field holds this event (a copy made by Instantiate gets its own event).</summary>
		internal Component owner;
		public void RemoveAllListeners() => calls.Clear();
		internal void Add(Delegate d) { if (d != null) calls.Add(d); }
		internal void Remove(Delegate d) => calls.RemoveAll(c => c.Equals(d));
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) => Add(call);
		public void RemoveListener(UnityAction call) => Remove(call);
		public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) => Add(call);
		public void RemoveListener(UnityAction<T0> call) => Remove(call);
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in calls.ToArray()) a(arg0); }
	}
}
