// The host's tools for the scene builders: make objects, link the scripts' unset fields to the objects
// named after them, and hook buttons to the handlers their scripts offer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class SceneKit
{
	/// <summary>A new object under the parent, with the components given.</summary>
	public static GameObject Make(string name, GameObject parent = null, params Type[] components)
	{
		var g = new GameObject(name, components);
		if (parent != null) g.transform.SetParent(parent.transform, false);
		return g;
	}

	/// <summary>An inactive object: its scripts wake only when it is shown.</summary>
	public static GameObject Hidden(string name, GameObject parent = null, params Type[] components)
	{
		GameObject g = Make(name, parent, components);
		g.SetActive(false);
		return g;
	}

	/// <summary>A text label.</summary>
	public static GameObject Label(string name, GameObject parent, string text = "")
	{
		GameObject g = Make(name, parent, typeof(Text));
		g.GetComponent<Text>().text = text;
		return g;
	}

	/// <summary>A button with a label child; the handler runs on click.</summary>
	public static GameObject Button(string name, GameObject parent, string label, Action onClick = null)
	{
		GameObject g = Make(name, parent, typeof(Image), typeof(Button));
		Label(name + "Text", g, label);
		if (onClick != null) g.GetComponent<Button>().onClick.AddListener(() => onClick());
		return g;
	}

	/// <summary>A button with its own script, whose click calls that script's handler.</summary>
	public static GameObject Button<T>(string name, GameObject parent, string label, Func<T, UnityAction> onClick) where T : Component
	{
		GameObject g = Button(name, parent, label);
		g.GetComponent<Button>().onClick.AddListener(onClick(g.AddComponent<T>()));
		return g;
	}

	/// <summary>A world object that raycasts hit: a box collider on the named layer, at its own spot.</summary>
	public static GameObject Solid(string name, GameObject parent, Vector3 position, Vector3 size, string layer = "Default", params Type[] components)
	{
		GameObject g = Make(name, parent, components);
		g.transform.position = position;
		var box = g.GetComponent<BoxCollider>() ?? g.AddComponent<BoxCollider>();
		box.size = size;
		g.layer = LayerMask.NameToLayer(layer);
		return g;
	}

	static IEnumerable<FieldInfo> SceneFields(Type type)
	{
		for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) yield return f;
	}

	/// <summary>
	/// Sets every unset object field of the scene's scripts to the object named after it (or that object's
	/// component of the field's type); unset sounds, textures and materials get blank placeholders, as the art is not here.
	/// </summary>
	public static void LinkByName()
	{
		var all = Runtime.AllObjects().ToList();
		var byName = new Dictionary<string, GameObject>();
		foreach (var g in all.OrderBy(Runtime.KeptOnLoad)) byName.TryAdd(g.name, g);	// this scene's objects before those kept from the last
		foreach (var b in all.SelectMany(g => g.GetComponents<MonoBehaviour>()))
			foreach (var f in SceneFields(b.GetType()))
			{
				if (f.GetValue(b) is UnityEngine.Object o && o) continue;
				Type ft = f.FieldType;
				if (ft == typeof(GameObject) && byName.TryGetValue(f.Name, out var g)) f.SetValue(b, g);
				else if (typeof(Component).IsAssignableFrom(ft) && byName.TryGetValue(f.Name, out g) && g.GetComponent(ft) is Component c) f.SetValue(b, c);
				else if (ft == typeof(AudioClip) || ft == typeof(Texture) || ft == typeof(Texture2D) || ft == typeof(Material) || ft == typeof(Sprite))
				{
					var blank = (UnityEngine.Object)Activator.CreateInstance(ft, true);
					blank.name = f.Name;
					f.SetValue(b, blank);
				}
			}
	}

	/// <summary>The scene's object of that name (active or not).</summary>
	public static GameObject Get(string name) => Runtime.AllObjects().FirstOrDefault(g => g.name == name);
}
