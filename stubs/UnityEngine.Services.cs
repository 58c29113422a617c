// Stand-in for the Unity engine (UnityEngine): clock, console, application, screen, touch input, PlayerPrefs,
// physics raycasts against box colliders, cameras, and the rendering and audio components, which only hold values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = Runtime.FrameTime;
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale = 1f;
		/// <summary>
		/// Unlike Unity, where this is real time and ignores timeScale, here it is the simulated
		/// clock, so it moves only as frames run.
		/// </summary>
		public static float realtimeSinceStartup => time;
		/// <summary>
		/// timeScale is never applied in this stub, so deltaTime stays one frame's length when
		/// timeScale is 0; Unity scales deltaTime and keeps only the unscaled value unchanged.
		/// </summary>
		public static float unscaledDeltaTime => deltaTime;
		public static int frameCount => Runtime.FrameCount;
	}

	public static class Debug
	{
		/// <summary>The scripts' debug lines are shown only when UNITY_DEBUG_LOG is set.</summary>
		public static bool Show = Environment.GetEnvironmentVariable("UNITY_DEBUG_LOG") != null;
		public static void Log(object message) { if (Show) Runtime.Log("[log] " + message); }
		public static void LogWarning(object message) { if (Show) Runtime.Log("[warning] " + message); }
		public static void LogError(object message) => Runtime.Log("[error] " + message);
		public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
		public static void Break() { }
		public static void ClearDeveloperConsole() { }
		public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

	public static class Application
	{
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static bool isMobilePlatform => false;
		public static bool isEditor => false;
		public static string version = "1.0";
		public static int targetFrameRate = 30;
		public static bool runInBackground;
		public static string persistentDataPath => PlayerPrefs.Folder;
		/// <summary>The host prints the address it would open.</summary>
		public static void OpenURL(string url) => Runtime.Log("[open url] " + url);
		public static void Quit() { Runtime.QuitRequested = true; PlayerPrefs.Save(); Runtime.Log("[quit]"); }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static float dpi = 160f;
		public static bool fullScreen;
		public static int sleepTimeout;
	}

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>Touches on the screen; the host sets them while it plays a gesture.</summary>
	public static class Input
	{
		public static readonly List<Touch> touches = new List<Touch>();
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int i) => touches[i];
		public static Vector3 mousePosition;
		/// <summary>
		/// Mouse and key queries always answer false here, whatever the host does; only the touches
		/// list carries input.
		/// </summary>
		public static bool GetMouseButton(int b) => false;
		public static bool GetMouseButtonDown(int b) => false;
		public static bool GetKeyDown(KeyCode k) => false;
	}

	public enum KeyCode { None = 0, Escape = 27 }

	/// <summary>Kept in a plain file, prefs.txt, in the folder that UNITY_PREFS_DIR names (else the user's local data folder).</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		internal static string Folder => Environment.GetEnvironmentVariable("UNITY_PREFS_DIR") ??
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin");
		static string FilePath => Path.Combine(Folder, "prefs.txt");

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] p = line.Split('\t');
						if (p.Length < 3) continue;
						string v = Uri.UnescapeDataString(p[2]);
						values[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
					}
				return values;
			}
		}

		/// <summary>Forgets what was read, so the next read comes from the file (another run of the program).</summary>
		public static void Reload() => values = null;

		public static int GetInt(string key, int def = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : def;
		public static float GetFloat(string key, float def = 0f) => Values.TryGetValue(key, out var v) && v is float f ? f : def;
		public static string GetString(string key, string def = "") => Values.TryGetValue(key, out var v) && v is string s ? s : def;
		public static void SetInt(string key, int v) => Values[key] = v;
		public static void SetFloat(string key, float v) => Values[key] = v;
		public static void SetString(string key, string v) => Values[key] = v;
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteKey(string key) => Values.Remove(key);
		public static void DeleteAll() => Values.Clear();
		public static void Save()
		{
			Directory.CreateDirectory(Folder);
			File.WriteAllLines(FilePath, Values.Select(p =>
			{
				string kind = p.Value is int ? "i" : p.Value is float ? "f" : "s";
				string v = p.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(p.Value, CultureInfo.InvariantCulture);
				return kind + "\t" + Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(v);
			}));
		}
	}

	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
		/// <summary>The layer of that name; a name not seen before takes the next free user layer.</summary>
		public static int NameToLayer(string name)
		{
			int i = names.IndexOf(name);
			// Unity answers -1 for a layer name it does not define; this stub instead appends the
			// name, so the call never fails.
			if (i < 0) { names.Add(name); i = names.Count - 1; }
			return i;
		}
		public static string LayerToName(int layer) => layer >= 0 && layer < names.Count ? names[layer] : "";
		public static int GetMask(params string[] layerNames) => layerNames.Aggregate(0, (m, n) => m | 1 << NameToLayer(n));
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float d) => origin + direction * d;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform => collider?.transform;
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents => size / 2f;
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>
		/// A plain Collider has zero size here, so a ray hits it only when the ray passes exactly
		/// through its position; only BoxCollider has real extent.
		/// </summary>
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(transform.lossyScale, size));
	}

	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity;
		public Vector3 velocity;
		public float mass = 1f;
		/// <summary>Changes the velocity as one physics step of the force would; nothing integrates it, as physics is not rebuilt.</summary>
		public void AddForce(Vector3 force) => velocity += force / mass * 0.02f;
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		/// <summary>The nearest enabled BoxCollider of an active object on the mask's layers that the ray passes through.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hit = new RaycastHit();
			float best = maxDistance;
			foreach (var g in Runtime.AllObjects())
			{
				if (!g.activeInHierarchy || (layerMask & 1 << g.layer) == 0) continue;
				foreach (var c in g.GetComponents<Collider>())
				{
					if (!c.enabled || !Slab(ray, c.bounds, out float d) || d > best) continue;
					best = d;
					hit = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
				}
			}
			return hit.collider != null;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Raycast(ray, out hit, maxDistance, DefaultRaycastLayers);

		static bool Slab(Ray r, Bounds b, out float dist)
		{
			float tmin = 0f, tmax = float.PositiveInfinity;
			float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z };
			float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) { dist = 0; return false; } continue; }
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			dist = tmin;
			return tmin <= tmax;
		}
	}

	/// <summary>An orthographic camera looking along its forward axis; the screen's height spans twice orthographicSize.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public bool orthographic = true;
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
		public float depth;
		public Color backgroundColor;
		public Rect rect = new Rect(0, 0, 1, 1);
		/// <summary>
		/// Unity gives null when no enabled camera is tagged MainCamera; this stub falls back to
		/// any Camera it finds.
		/// </summary>
		public static Camera main =>
			Runtime.AllObjects().Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled)
			?? Object.FindObjectOfType<Camera>();
		/// <summary>
		/// Every camera is treated as orthographic: orthographic, fieldOfView and the clip planes
		/// are ignored by these conversions.
		/// </summary>
		float UnitsPerPixel => 2f * orthographicSize / Screen.height;
		Vector3 Right => transform.rotation * new Vector3(1, 0, 0);
		Vector3 Up => transform.rotation * new Vector3(0, 1, 0);
		Vector3 Forward => transform.rotation * Vector3.forward;
		public Vector3 ScreenToWorldPoint(Vector3 p) =>
			transform.position + Right * ((p.x - Screen.width / 2f) * UnitsPerPixel) + Up * ((p.y - Screen.height / 2f) * UnitsPerPixel) + Forward * p.z;
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 d = w - transform.position;
			return new Vector3(Vector3.Dot(d, Right) / UnitsPerPixel + Screen.width / 2f, Vector3.Dot(d, Up) / UnitsPerPixel + Screen.height / 2f, Vector3.Dot(d, Forward));
		}
		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Forward);
	}

	// ---- rendering: values only ----------------------------------------------------------

	public class Texture : Object { public int width = 1, height = 1; }
	public class Texture2D : Texture { public Texture2D(int w, int h) { width = w; height = h; } public Texture2D() { } }
	public class Sprite : Object { public Texture2D texture; }
	public class Mesh : Object { }
	public class Shader : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Shader shader;
		public Material() { }
		public Material(Material m) { color = m.color; mainTexture = m.mainTexture; }
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		/// <summary>
		/// The property name is ignored: every SetColor and GetColor uses the one color, unlike
		/// Unity's per-property values.
		/// </summary>
		public void SetColor(string property, Color c) { color = c; }
		public void SetFloat(string property, float v) => floats[property] = v;
		public float GetFloat(string property) => floats.TryGetValue(property, out float v) ? v : 0f;
		public Color GetColor(string property) => color;
	}

	public class Renderer : Component
	{
		bool m_enabled = true;
		Material m_material;
		public bool enabled { get => m_enabled; set { if (m_enabled != value) Runtime.Changed(); m_enabled = value; } }
		public Material material { get => m_material ??= new Material(); set => m_material = value; }
		/// <summary>
		/// Unity's material getter makes a per-renderer copy; here material and sharedMaterial
		/// return the same object, so a change shows on both.
		/// </summary>
		public Material sharedMaterial { get => material; set => material = value; }
		public Material[] materials { get => new[] { material }; set => material = value.FirstOrDefault(); }
		public int sortingOrder;
		public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
		public bool isVisible => enabled && gameObject.activeInHierarchy;
	}

	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; }
	public class MeshFilter : Component { public Mesh mesh; }

	/// <summary>3D text; its text is read by the host's "show".</summary>
	public class TextMesh : Component
	{
		string m_text = "";
		public string text { get => m_text; set { if (m_text != value) Runtime.Changed(); m_text = value; } }
		public Color color = Color.white;
		public int fontSize;
	}

	public class Canvas : Behaviour { public int sortingOrder; }
	public class CanvasGroup : Behaviour { public float alpha = 1f; public bool interactable = true, blocksRaycasts = true; }

	// ---- audio: records what it would play -----------------------------------------------

	public class AudioClip : Object { public float length; }

	public class AudioSource : Behaviour
	{
		/// <summary>The names of the clips played, in order.</summary>
		public static readonly List<string> Played = new List<string>();
		public AudioClip clip;
		public float volume = 1f;
		public bool loop, playOnAwake, mute;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Nothing clears isPlaying when a clip would end, unlike Unity; only Stop or Pause clears
		/// it.
		/// </summary>
		public void Play() { isPlaying = true; Record(clip); }
		public void Stop() => isPlaying = false;
		public void Pause() => isPlaying = false;
		public void PlayOneShot(AudioClip c) => Record(c);
		/// <summary>
		/// volumeScale is ignored; only the clip's name is recorded.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale) => Record(c);
		static void Record(AudioClip c) { if (c != null) Played.Add(c.name); }
	}

	public class AudioListener : Behaviour { public static float volume = 1f; }
}
