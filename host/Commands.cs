// The host's typed commands: each turns into the tap, drag or button press a touch screen would give,
// then runs frames until nothing moves or waits on the clock, and echoes what changed on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using CameraTransitions;
using Lean;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
	/// <summary>Extra lines for "show" from the scene on screen (the board's zones in GamePlay).</summary>
	public static Func<IEnumerable<string>> Board = () => Enumerable.Empty<string>();

	public const string Help = "commands: click NAME | tap NAME | hold NAME | drag NAME TARGET|DX DY | slide NAME VALUE | type NAME TEXT | pinch FACTOR | wait SECONDS | show | quit";

	/// <summary>Runs one command line; false when the program should end.</summary>
	public static bool Execute(string line)
	{
		List<string> words = Split(line);
		if (words.Count == 0) return true;
		string verb = words[0].ToLowerInvariant();
		if (verb == "quit") { Application.Quit(); return false; }
		if (verb == "show") { Print(Screen()); return true; }
		if (verb == "help") { Runtime.Log(Help); return true; }
		List<string> before = Screen();
		string error = null;
		Runtime.Catch(() => error = Run(verb, words.Skip(1).ToList()));
		if (error != null) { Runtime.Log(error); return true; }
		Settle();
		List<string> after = Screen();
		foreach (string gone in before.Except(after)) Runtime.Log("- " + gone);
		foreach (string added in after.Except(before)) Runtime.Log("+ " + added);
		return !Runtime.QuitRequested;
	}

	/// <summary>
	/// Runs frames until nothing moves or waits on the clock, or until a second after a button that was there
	/// but could not be pressed offers itself (the scripts wait for the user there) and for a second the camera
	/// has been at rest and nothing has waited on the clock (only endless animations go on), or after 3 s of that
	/// anyway (a pulsing highlight moves for good); either way until the camera has come to rest.
	/// </summary>
	static void Settle()
	{
		var known = new Dictionary<GameObject, bool>();
		float stopAt = float.MaxValue;
		var view = View();
		int calm = 0;
		do Runtime.RunUntilIdle(() =>
		{
			foreach (var g in Runtime.AllObjects())
			{
				if (!(g.GetComponent<Button>() is Button b)) continue;
				bool pressable = g.activeInHierarchy && b.enabled && b.interactable;
				if (pressable && known.TryGetValue(g, out bool was) && !was && stopAt == float.MaxValue) stopAt = Time.time + 1f;
				known[g] = pressable;
			}
			var now = View();
			calm = now.Equals(view) && !Runtime.Waiting && !(UnityEngine.Object.FindObjectOfType<CameraTransition>()?.IsRunning ?? false) ? calm + 1 : 0;
			view = now;
			return calm >= (Time.time >= stopAt ? 30 : 90);
		});
		while (!View().Equals(view) && !Runtime.QuitRequested);   // the camera moved in the last frame
	}

	/// <summary>Where the camera looks from and how much it shows.</summary>
	static (Vector3, float) View() => Camera.main is Camera c ? (c.transform.position, c.orthographicSize) : default;

	static string Run(string verb, List<string> args)
	{
		float number = 0;
		if ((verb == "wait" || verb == "pinch") && (args.Count < 1 || !float.TryParse(args[0], NumberStyles.Float, CultureInfo.InvariantCulture, out number)))
			return verb + " needs a number";
		if (verb == "wait") { Runtime.RunSeconds(number); return null; }
		if (verb == "pinch") { Pinch(number); return null; }
		if (args.Count < 1) return Help;
		GameObject target = Find(args[0]);
		if (target == null) return $"no \"{args[0]}\" on screen";
		if ((verb == "tap" || verb == "hold" || verb == "drag") && ScreenPoint(target) == null) return args[0] + " is not on screen";
		switch (verb)
		{
			case "click":
				var button = target.GetComponent<Button>();
				var toggle = target.GetComponent<Toggle>();
				if (toggle != null) { if (!toggle.interactable) return args[0] + " is disabled"; toggle.isOn = !toggle.isOn; return null; }
				if (button == null) return args[0] + " is not a button";
				if (!button.interactable) return args[0] + " is disabled";
				button.onClick.Invoke();
				return null;
			case "slide":
				if (args.Count < 2 || !float.TryParse(args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return "slide NAME VALUE";
				var slider = target.GetComponent<Slider>();
				if (slider == null) return args[0] + " is not a slider";
				slider.value = number;
				return null;
			case "type":
				var field = target.GetComponent<InputField>();
				if (field == null) return args[0] + " is not a text field";
				field.text = string.Join(" ", args.Skip(1));
				field.onEndEdit.Invoke(field.text);
				return null;
			case "tap": Touch(target, null, 0.05f); return null;
			case "hold": Touch(target, null, 1f); return null;
			case "drag":
				if (args.Count == 3 && float.TryParse(args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float dx)
					&& float.TryParse(args[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float dy)) { Touch(target, null, 0.5f, new Vector2(dx, dy)); return null; }
				if (args.Count < 2) return "drag NAME TARGET | drag NAME DX DY";
				GameObject onto = Find(args[1]);
				if (onto == null) return $"no \"{args[1]}\" on screen";
				if (ScreenPoint(onto) == null) return args[1] + " is not on screen";
				Touch(target, onto, 0.5f);
				return null;
		}
		return $"unknown command \"{verb}\"; " + Help;
	}

	/// <summary>A finger down on the object, moved to the other object (or by the screen distance) over the given time, then lifted.</summary>
	static void Touch(GameObject from, GameObject to, float seconds, Vector2 by = default)
	{
		Vector2 start = ScreenPoint(from).Value;
		LeanFinger f = LeanTouch.Press(start);
		int frames = Math.Max(1, (int)Math.Round(seconds / Runtime.FrameTime));
		Vector2 end = to != null ? ScreenPoint(to).Value : start + by;
		for (int i = 1; i <= frames; i++)
		{
			LeanTouch.MoveTo(f, start + (end - start) * ((float)i / frames));
			Runtime.Frame();
		}
		LeanTouch.Release(f);
	}

	/// <summary>
	/// Where a finger touches the object on the screen as the camera shows it now: its centre, or the nearest spot of
	/// its box that is on screen; null when none of it is.
	/// </summary>
	static Vector2? ScreenPoint(GameObject g)
	{
		Camera cam = Camera.main;
		var box = g.GetComponent<BoxCollider>();
		Vector3 world = box != null ? box.bounds.center : g.transform.position;
		if (cam == null) return world;
		Vector2 p = cam.WorldToScreenPoint(world), size = new Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height);
		if (box != null)
		{
			Vector2 a = cam.WorldToScreenPoint(box.bounds.min), b = cam.WorldToScreenPoint(box.bounds.max);
			p = new Vector2(Mathf.Clamp(Mathf.Clamp(p.x, 0, size.x), Math.Min(a.x, b.x), Math.Max(a.x, b.x)), Mathf.Clamp(Mathf.Clamp(p.y, 0, size.y), Math.Min(a.y, b.y), Math.Max(a.y, b.y)));
		}
		return p.x >= 0 && p.y >= 0 && p.x <= size.x && p.y <= size.y ? p : null;
	}

	/// <summary>Two fingers moving apart (factor above 1 zooms in) or together, over half a second.</summary>
	static void Pinch(float factor)
	{
		Vector2 c = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
		float gap = 100f, step = (gap * factor - gap) / 15f;
		for (int i = 0; i < 15; i++)
		{
			Input.touches.Clear();
			Input.touches.Add(new UnityEngine.Touch { fingerId = 0, position = c - new Vector2(gap / 2 + step / 2, 0), deltaPosition = new Vector2(-step / 2, 0), phase = TouchPhase.Moved });
			Input.touches.Add(new UnityEngine.Touch { fingerId = 1, position = c + new Vector2(gap / 2 + step / 2, 0), deltaPosition = new Vector2(step / 2, 0), phase = TouchPhase.Moved });
			gap += step;
			Runtime.Frame();
		}
		Input.touches.Clear();
	}

	/// <summary>An active object by name, or a button or toggle by its label (case ignored).</summary>
	public static GameObject Find(string name)
	{
		var active = Runtime.AllObjects().Where(g => g.activeInHierarchy).ToList();
		return active.FirstOrDefault(g => g.name == name)
			?? active.FirstOrDefault(g => string.Equals(g.name, name, StringComparison.OrdinalIgnoreCase))
			?? active.FirstOrDefault(g => (g.GetComponent<Button>() != null || g.GetComponent<Toggle>() != null) && string.Equals(LabelOf(g), name, StringComparison.OrdinalIgnoreCase));
	}

	static string LabelOf(GameObject g) => Clean(g.GetComponentInChildren<Text>()?.text ?? g.GetComponentInChildren<TMPro.TextMeshProUGUI>()?.text ?? "");

	static string Clean(string s) => Regex.Replace(s ?? "", @"\s+", " ").Trim();

	/// <summary>What the active screen shows: texts, buttons, toggles, sliders and fields, in hierarchy order, then the board.</summary>
	public static List<string> Screen()
	{
		var lines = new List<string>();
		foreach (var root in Runtime.AllObjects().Where(g => g.transform.parent == null && g.activeInHierarchy))
			Describe(root, lines);
		lines.AddRange(Board());
		return lines;
	}

	static void Describe(GameObject g, List<string> lines)
	{
		if (!g.activeInHierarchy) return;
		var button = g.GetComponent<Button>();
		var toggle = g.GetComponent<Toggle>();
		var slider = g.GetComponent<Slider>();
		var field = g.GetComponent<InputField>();
		if (button != null && button.enabled) { lines.Add($"[{LabelOf(g)}] ({g.name}{(button.interactable ? "" : ", disabled")})"); return; }
		if (toggle != null) { lines.Add($"[{(toggle.isOn ? "x" : " ")}] {g.name} {LabelOf(g)}".TrimEnd()); return; }
		if (slider != null) { lines.Add($"{g.name} = {slider.value.ToString("0.##", CultureInfo.InvariantCulture)}"); return; }
		if (field != null) { lines.Add($"{g.name}: \"{field.text}\""); return; }
		string text = g.GetComponent<Text>() is Text t && t.enabled && t.color.a > 0 ? t.text
			: g.GetComponent<TMPro.TextMeshProUGUI>() is TMPro.TextMeshProUGUI tmp && tmp.enabled && tmp.color.a > 0 ? tmp.text
			: g.GetComponent<TextMesh>() is TextMesh mesh ? mesh.text : null;
		if (!string.IsNullOrWhiteSpace(text)) lines.Add($"{g.name}: {Clean(text)}");
		foreach (Transform child in g.transform) Describe(child.gameObject, lines);
	}

	static void Print(IEnumerable<string> lines) { foreach (string l in lines) Runtime.Log(l); }

	static List<string> Split(string line) =>
		Regex.Matches(line ?? "", "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToList();
}
