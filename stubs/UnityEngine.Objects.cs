// Stand-in for the Unity engine (UnityEngine): objects, components, transforms and behaviours.
// The life cycle and the frame loop that drive them are in UnityEngine.Runtime.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's object model: each GameObject holds a list of components with its transform
	/// first, and creation, activation, enabling and destruction are reported to the Runtime class.
	/// Transforms compose position and scale but add Euler angles for rotation. DontDestroyOnLoad
	/// here marks the root of whatever hierarchy the object is in, whereas Unity applies it only to
	/// root objects and otherwise warns and does nothing.
	/// </summary>
	public class Object
	{
		static int nextId = 1;
		internal readonly int id = nextId++;
		internal bool destroyed;
		string m_name = "";

		public virtual string name { get => m_name; set => m_name = value; }
		public int GetInstanceID() => id;
		public override string ToString() => name;

		// Unity's "fake null": a destroyed object compares equal to null.
		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object o) => o is Object u ? this == u : (o == null && IsNull(this));
		public override int GetHashCode() => id;

		public static void Destroy(Object o) => Runtime.Destroy(o, 0f);
		public static void Destroy(Object o, float delay) => Runtime.Destroy(o, delay);
		public static void DestroyImmediate(Object o) => Runtime.DestroyNow(o);
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T Instantiate<T>(T original) where T : Object => (T)Runtime.Clone(original, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Runtime.Clone(original, parent);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = (T)Runtime.Clone(original, null);
			Transform t = (copy as GameObject)?.transform ?? (copy as Component)?.transform;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return copy;
		}

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object =>
			Runtime.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public enum HideFlags { None = 0, HideAndDontSave = 61 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad, prefab;
		internal bool activeSelfField = true;
		public int layer;
		public string tag = "Untagged";
		public HideFlags hideFlags;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			components.Add(new RectTransform { gameObject = this });
			Runtime.Register(this);
			foreach (Type t in types) AddComponent(t);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => activeSelfField;
		public bool activeInHierarchy => !destroyed && activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool CompareTag(string t) => tag == t;

		public void SetActive(bool value)
		{
			if (destroyed || activeSelfField == value) return;
			bool was = activeInHierarchy;
			activeSelfField = value;
			Runtime.Toggled(this, !value);
			if (was != activeInHierarchy) Runtime.ActivationChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		/// <summary>
		/// Unlike Unity, this AddComponent neither adds the types named by RequireComponent nor
		/// refuses a second DisallowMultipleComponent component.
		/// </summary>
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform) || type == typeof(RectTransform)) return transform;
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Runtime.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
			transform.SelfAndDescendants().Where(t => includeInactive || t.gameObject.activeInHierarchy)
				.SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default;
		}

		public void SendMessage(string method) => SendMessage(method, null);
		public void SendMessage(string method, object value)
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToList())
				Runtime.CallMessage(b, method, value);
		}
		public void BroadcastMessage(string method)
		{
			foreach (var b in GetComponentsInChildren<MonoBehaviour>()) Runtime.CallMessage(b, method, null);
		}

		/// <summary>The first active object of that name, or a path "a/b" from a root.</summary>
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.Trim('/').Split('/');
				foreach (var root in Runtime.AllObjects().Where(g => g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy))
				{
					Transform t = root.transform.Find(string.Join("/", parts.Skip(1)));
					if (parts.Length == 1) return root;
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return Runtime.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindWithTag(string tag) => Runtime.AllObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public bool CompareTag(string t) => gameObject.tag == t;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
		public void SendMessage(string method) => gameObject.SendMessage(method);
		public void SendMessage(string method, object value) => gameObject.SendMessage(method, value);
		public void BroadcastMessage(string method) => gameObject.BroadcastMessage(method);
	}

	public enum Space { World, Self }

	/// <summary>Position, rotation and scale as plain math: world = parent's world position + parent's scale * local (rotation is not composed).</summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform parentField;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 m_localPosition, m_localScale = Vector3.one;
		Quaternion m_localRotation = Quaternion.identity;

		public Transform parent { get => parentField; set => SetParent(value); }
		public Transform root { get { Transform t = this; while (t.parentField != null) t = t.parentField; return t; } }
		public int childCount => children.Count;
		public Transform GetChild(int i) => children[i];
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
		internal IEnumerable<Transform> SelfAndDescendants() => new[] { this }.Concat(children.SelectMany(c => c.SelfAndDescendants()));

		public Vector3 localPosition { get => m_localPosition; set { if (m_localPosition != value) Runtime.Changed(); m_localPosition = value; } }
		public Vector3 localScale { get => m_localScale; set { if (m_localScale != value) Runtime.Changed(); m_localScale = value; } }
		public Quaternion localRotation { get => m_localRotation; set { if (m_localRotation != value) Runtime.Changed(); m_localRotation = value; } }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => parentField == null ? localScale : Vector3.Scale(parentField.lossyScale, localScale);
		public Vector3 position
		{
			get => parentField == null ? localPosition : parentField.TransformPoint(localPosition);
			set => localPosition = parentField == null ? value : parentField.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentField == null ? localRotation : Quaternion.Euler(parentField.rotation.eulerAngles + localRotation.eulerAngles);
			set => localRotation = parentField == null ? value : Quaternion.Euler(value.eulerAngles - parentField.rotation.eulerAngles);
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 TransformPoint(Vector3 p) => position + Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, d = p - position;
			return new Vector3(s.x != 0 ? d.x / s.x : 0, s.y != 0 ? d.y / s.y : 0, s.z != 0 ? d.z / s.z : 0);
		}

		/// <summary>
		/// Translate adds the offset in world space here, whereas Unity's Translate(Vector3) moves
		/// along the object's own axes by default.
		/// </summary>
		public void Translate(Vector3 d) => position += d;
		/// <summary>
		/// Rotate adds the angles to the local Euler angles here, whereas Unity applies them as a
		/// rotation about the object's own axes, and the results differ once more than one axis
		/// turns.
		/// </summary>
		public void Rotate(float x, float y, float z) => localRotation = Quaternion.Euler(localEulerAngles + new Vector3(x, y, z));
		public void Rotate(Vector3 e) => Rotate(e.x, e.y, e.z);

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 world = position;
			bool wasActive = gameObject.activeInHierarchy;
			parentField?.children.Remove(this);
			parentField = p;
			p?.children.Add(this);
			if (worldPositionStays) position = world;
			Runtime.Changed();
			if (wasActive != gameObject.activeInHierarchy) Runtime.ActivationChanged(gameObject, !wasActive);
		}
		/// <summary>
		/// Here a root reports index 0 and SetSiblingIndex ignores it, whereas Unity keeps root
		/// objects in an order within their scene.
		/// </summary>
		public int GetSiblingIndex() => parentField == null ? 0 : parentField.children.IndexOf(this);
		public void SetSiblingIndex(int i)
		{
			if (parentField == null) return;
			parentField.children.Remove(this);
			parentField.children.Insert(Math.Max(0, Math.Min(i, parentField.children.Count)), this);
		}
		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
		public void SetAsFirstSibling() => SetSiblingIndex(0);
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parentField) if (t == p) return true; return false; }

		/// <summary>A child by name, or a path "a/b/c" of children.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
	}

	/// <summary>Every object's transform is a RectTransform here, so UI scripts find one wherever they ask.</summary>
	public class RectTransform : Transform
	{
		public Vector2 anchorMin, anchorMax = new Vector2(1, 1), pivot = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Vector2 offsetMin, offsetMax;
		public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
		/// <summary>
		/// The rect here is built from sizeDelta and pivot alone, whereas Unity also widens it by
		/// the anchors, so with these stretched default anchors Unity's rect would follow the
		/// parent's size.
		/// </summary>
		public Rect rect => new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y);
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;
		public bool enabled
		{
			get => enabledField;
			set
			{
				if (enabledField == value) return;
				enabledField = value;
				Runtime.EnabledChanged(this);
			}
		}
		public bool isActiveAndEnabled => !destroyed && enabledField && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnableCalled;

		public Coroutine StartCoroutine(IEnumerator routine) => Runtime.StartCoroutine(this, routine);
		public Coroutine StartCoroutine(string method) => StartCoroutine(method, null);
		public Coroutine StartCoroutine(string method, object value)
		{
			MethodInfo m = Runtime.FindMethod(GetType(), method, value == null ? 0 : 1);
			return StartCoroutine((IEnumerator)m.Invoke(this, value == null ? null : new[] { value }));
		}
		public void StopCoroutine(Coroutine c) => Runtime.StopCoroutine(this, c);
		public void StopCoroutine(IEnumerator e) => Runtime.StopCoroutine(this, e);
		public void StopCoroutine(string method) => Runtime.StopCoroutine(this, method);
		public void StopAllCoroutines() => Runtime.StopAllCoroutines(this);
		public void Invoke(string method, float delay) => Runtime.Invoke(this, method, delay);
		public void CancelInvoke() => Runtime.CancelInvoke(this, null);
		public void CancelInvoke(string method) => Runtime.CancelInvoke(this, method);
		public bool IsInvoking(string method) => Runtime.IsInvoking(this, method);
		public static void print(object message) => Debug.Log(message);
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	/// <summary>
	/// These attributes discard their arguments, unlike Unity's, which keep them in public fields
	/// such as header, tooltip, min and max.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
	[AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }
	[AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float a, float b) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
	[AttributeUsage(AttributeTargets.Class)] public class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string m) { } }
}
