// Stand-in for the Unity engine: the members the game's scripts call, and the frame loop that the start runs them in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
	public virtual string name { get; set; }
	public static Object Instantiate (Object original) => ((GameObject)original).Copy (null);
	/// <summary>
	/// Only a GameObject is accepted here, so passing a component throws InvalidCastException.
	/// Unity would remove just that component.
	/// </summary>
	public static void Destroy (Object obj) { Engine.doomed.Add ((GameObject)obj); }
	public static void DontDestroyOnLoad (Object obj) { ((GameObject)obj).kept = true; }
	public static T[] FindObjectsOfType<T> () => Engine.scene.SelectMany (g => g.components.OfType<T> ()).ToArray ();
}

public class GameObject : Object {
	public string tag = "Untagged";
	public Transform transform;
	internal bool kept;
	internal List<Component> components = new List<Component> ();

	public GameObject (string name)
	{
		this.name = name;
		transform = AddComponent<Transform> ();
		Engine.scene.Add (this);
	}

	public Renderer renderer => GetComponent<Renderer> ();
	public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
	public T AddComponent<T> () where T : Component, new() => Add (new T ());
	T Add<T> (T c) where T : Component { c.gameObject = this; components.Add (c); return c; }
	public static GameObject Find (string name) => Engine.scene.FirstOrDefault (g => g.name == name);
	public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.scene.Where (g => g.tag == tag).ToArray ();
	/// <summary>
	/// A missing method is skipped silently here, while Unity's SendMessage reports an error when
	/// no receiver exists.
	/// </summary>
	public void SendMessage (string methodName) { foreach (var b in components.OfType<MonoBehaviour> ().ToList ()) b.Call (methodName); }

	internal GameObject Copy (Transform parent)
	{
		var go = new GameObject (name) { tag = tag };
		go.transform.localPosition = transform.localPosition;
		go.transform.localScale = transform.localScale;
		if (parent != null) go.transform.SetParent (parent);
		foreach (var c in components.Where (c => c != transform)) go.Add (c.Copy ());
		foreach (var t in transform.children) t.gameObject.Copy (go.transform);
		return go;
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public Renderer renderer => gameObject.renderer;
	public override string name { get => gameObject.name; set => gameObject.name = value; }
	/// <summary>
	/// Apart from Renderer's material, fields are shared with the original, so references inside a
	/// copied hierarchy still point at the originals. Unity's Instantiate redirects them to the
	/// copies.
	/// </summary>
	internal virtual Component Copy () => (Component)MemberwiseClone ();
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool started;
	public void Invoke (string methodName, float time) { Engine.invokes.Add ((this, methodName, Time.time + time)); }
	internal void Call (string method) => GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, null);
}

public class Transform : Component {
	public Vector3 localPosition, localScale = new Vector3 (1, 1, 1);
	public Transform parent;
	internal List<Transform> children = new List<Transform> ();
	/// <summary>
	/// Only the parents' positions are added here, ignoring their scale and rotation, which Unity
	/// applies.
	/// </summary>
	public Vector3 position {
		get => parent == null ? localPosition : parent.position + localPosition;
		set => localPosition = parent == null ? value : value - parent.position;
	}
	public void Translate (Vector3 translation) { localPosition = localPosition + translation; }
	/// <summary>
	/// The local position is kept, so the world position moves. Unity's one-argument SetParent
	/// keeps the world position instead.
	/// </summary>
	public void SetParent (Transform p) { parent = p; p.children.Add (this); }
}

public class Material {
	public Color color = Color.white;
}

public class Renderer : Component {
	public Material material = new Material ();
	public bool enabled = true;
	internal override Component Copy ()
	{
		var r = (Renderer)base.Copy ();
		r.material = new Material { color = material.color };
		return r;
	}
}

public class TextMesh : Component {
	public string text = "";
}

public class Animator : Behaviour { }

public class Collider : Component { }

public class Camera : Behaviour {
	public float orthographicSize = 5;
	public static Camera main => GameObject.FindGameObjectsWithTag ("MainCamera").FirstOrDefault ()?.GetComponent<Camera> ();
	float Scale => orthographicSize * 2 / Screen.height;

	public Ray ScreenPointToRay (Vector3 position)
	{
		var o = transform.position;
		return new Ray (new Vector3 (o.x + (position.x - Screen.width / 2f) * Scale, o.y + (position.y - Screen.height / 2f) * Scale, o.z), new Vector3 (0, 0, 1));
	}

	public Vector3 WorldToScreenPoint (Vector3 position)
	{
		var o = transform.position;
		return new Vector3 ((position.x - o.x) / Scale + Screen.width / 2f, (position.y - o.y) / Scale + Screen.height / 2f, position.z - o.z);
	}
}

public struct Ray {
	public Vector3 origin, direction;
	public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
}

public struct RaycastHit {
	public Collider collider;
	public Vector3 point;
	public float distance;
}

public static class Physics {
	/// <summary>
	/// Each object with a Collider counts as a box of its localScale around its position, not as
	/// Unity's collider shape.
	/// </summary>
	public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance)
	{
		hitInfo = new RaycastHit ();
		foreach (var g in Engine.scene) {
			Vector3 p = g.transform.position, s = g.transform.localScale;
			float d = p.z - ray.origin.z;
			if (g.GetComponent<Collider> () != null && d >= 0 && d <= maxDistance && (hitInfo.collider == null || d < hitInfo.distance)
				&& Math.Abs (p.x - ray.origin.x) <= s.x / 2 && Math.Abs (p.y - ray.origin.y) <= s.y / 2)
				hitInfo = new RaycastHit { collider = g.GetComponent<Collider> (), point = new Vector3 (ray.origin.x, ray.origin.y, p.z), distance = d };
		}
		return hitInfo.collider != null;
	}
}

public struct Vector2 {
	public float x, y;
	public Vector2 (float x, float y) { this.x = x; this.y = y; }
	public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
	public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
}

public struct Vector3 {
	public float x, y, z;
	public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 up => new Vector3 (0, 1, 0);
	public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
	public override string ToString () => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public struct Color {
	public float r, g, b, a;
	public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static Color white => new Color (1, 1, 1, 1);
	public static Color red => new Color (1, 0, 0, 1);
	public override string ToString () => $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
}

public struct Touch {
	public Vector2 position;
}

public enum KeyCode { Escape }

public static class Input {
	public static Touch[] touches = new Touch[0];
	public static KeyCode? keyDown;
	public static int touchCount => touches.Length;
	public static Touch GetTouch (int index) => touches[index];
	public static bool GetKeyDown (KeyCode key) => keyDown == key;
}

public static class Time {
	/// <summary>
	/// Every frame lasts exactly 1/60 second here, whereas Unity measures deltaTime per frame.
	/// </summary>
	public static float deltaTime = 1f / 60, time;
}

public static class Screen {
	public static int width = 1280, height = 720;
}

public static class Application {
	public static string loadedLevelName;
	public static bool quitting;
	internal static int? next;
	public static void LoadLevel (int index) { next = index; }
	/// <summary>
	/// Only sets a flag for the driver loop to check, where Unity would close the player.
	/// </summary>
	public static void Quit () { quitting = true; }
}

public static class PlayerPrefs {
	/// <summary>
	/// Values are kept in memory and cleared by Engine.Reset, whereas Unity stores PlayerPrefs
	/// between runs.
	/// </summary>
	internal static Dictionary<string, int> ints = new Dictionary<string, int> ();
	public static int GetInt (string key) => ints.TryGetValue (key, out var value) ? value : 0;
	public static void SetInt (string key, int value) { ints[key] = value; }
}

public static class Random {
	static System.Random random = new System.Random ();
	public static float Range (float min, float max) => min + (float)random.NextDouble () * (max - min);
}

public static class Debug {
	public static void Log (object message) { Console.WriteLine (message); }
	public static void DrawLine (Vector3 start, Vector3 end) { }
}

public static class Social {
	public static SocialPlatforms.ISocialPlatform Active;
	public static SocialPlatforms.ILocalUser localUser => Active.localUser;
	public static void ReportScore (long score, string board, Action<bool> callback) { Active.ReportScore (score, board, callback); }
	public static void ShowLeaderboardUI () { Active.ShowLeaderboardUI (); }
}

public static class Engine {
	public static List<GameObject> scene = new List<GameObject> ();
	public static Dictionary<int, (string name, Action build)> levels = new Dictionary<int, (string, Action)> ();
	internal static List<GameObject> doomed = new List<GameObject> ();
	internal static List<(MonoBehaviour b, string method, float at)> invokes = new List<(MonoBehaviour, string, float)> ();

	static IEnumerable<MonoBehaviour> Behaviours => scene.ToList ().SelectMany (g => g.components.OfType<MonoBehaviour> ());

	public static GameObject Prefab (GameObject go)
	{
		Remove (go);
		return go;
	}

	static void Remove (GameObject go)
	{
		scene.Remove (go);
		go.transform.children.ForEach (t => Remove (t.gameObject));
	}

	public static void Reset ()
	{
		scene.Clear ();
		doomed.Clear ();
		invokes.Clear ();
		PlayerPrefs.ints.Clear ();
		Time.time = 0;
		Application.quitting = false;
	}

	public static void Frame (Action input = null)
	{
		Time.time += Time.deltaTime;
		foreach (var b in Behaviours.Where (b => !b.started).ToList ()) {
			b.started = true;
			b.Call ("Start");
		}
		input?.Invoke ();
		foreach (var b in Behaviours)
			if (b.enabled) b.Call ("Update");
		foreach (var i in invokes.Where (i => i.at <= Time.time + 0.001f).ToList ()) {
			invokes.Remove (i);
			if (scene.Contains (i.b.gameObject)) i.b.Call (i.method);
		}
		doomed.ForEach (Remove);
		doomed.Clear ();
		if (Application.next is int n) {
			Application.next = null;
			scene.RemoveAll (g => !g.kept);
			Application.loadedLevelName = levels[n].name;
			levels[n].build ();
		}
	}
}
}
