// Stand-in for the Unity engine (UnityEngine, Unity 3/4 API): only the members the game's scripts
// call, written from those calls. Objects, components, messages, input, raycasts against
// BoxColliders, time, scenes, PlayerPrefs in a file. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_Destroyed;
		string m_Name = string.Empty;
		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && IsNull(this)); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object o) { if (!IsNull(o)) Engine.Destroy(o); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o is Component ? ((Component)o).gameObject : o as GameObject;
			if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original is Component ? ((Component)original).gameObject : (GameObject)original;
			GameObject copy = Clone(src, null);
			// Only the copy's root is moved to position, and the rotation is dropped because
			// Quaternion holds none; cloned children keep the source's positions, whereas in Unity
			// the whole copy is rotated and its children move with it.
			copy.transform.position = position;
			copy.AwakeAll();
			return original is Component ? (Object)copy.GetComponent(original.GetType()) : copy;
		}

		static GameObject Clone(GameObject src, Transform parent)
		{
			GameObject copy = new GameObject(src.name + "(Clone)", false);
			copy.tag = src.tag;
			copy.m_Active = src.m_Active || src.m_Prefab;
			copy.transform.position = src.transform.position;
			copy.transform.localScale = src.transform.localScale;
			copy.transform.parent = parent;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform) continue;
				Component cc = c.CloneFor(copy);
				copy.m_Components.Add(cc);
			}
			foreach (Transform child in src.transform.m_Children.ToArray()) Clone(child.gameObject, copy.transform);
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_Active = true, m_DontDestroy, m_Prefab;
		/// <summary>Scene data: an inactive object standing for a prefab asset; its copies are active.</summary>
		public void MarkPrefab() { m_Prefab = true; m_Active = false; }
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool dummy)
		{
			this.name = name;
			transform = new Transform();
			transform.m_GameObject = this;
			m_Components.Add(transform);
			Engine.Objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		/// <summary>Activating an object wakes its scripts that have not woken yet.</summary>
		public bool active { get { return m_Active; } set { m_Active = value; if (value && !Engine.s_Building) AwakeAll(); } }
		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.m_Children.ToArray()) child.gameObject.SetActiveRecursively(state);
		}

		internal void AwakeAll()
		{
			if (!m_Active) return;
			foreach (Component c in m_Components.ToArray())
			{
				MonoBehaviour m = c as MonoBehaviour;
				if (m != null && !m.m_Awoken && !m.m_Destroyed) { m.m_Awoken = true; Engine.Call(m, "Awake"); }
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (!Engine.s_Building) AwakeAll();
			return c;
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components) if (c.GetType().Name == type) return c;
			foreach (Component c in m_Components)
				for (Type t = c.GetType(); t != null; t = t.BaseType) if (t.Name == type) return c;
			return null;
		}
		public T[] GetComponents<T>() where T : class
		{
			List<T> list = new List<T>();
			foreach (Component c in m_Components) if (c is T) list.Add(c as T);
			return list.ToArray();
		}

		public void SendMessage(string methodName) { Send(methodName, new object[0], true); }
		public void SendMessage(string methodName, object value) { Send(methodName, new object[] { value }, true); }
		internal void Send(string methodName, object[] args, bool requireReceiver)
		{
			bool found = false;
			foreach (Component c in m_Components.ToArray())
				if (c is MonoBehaviour && !c.m_Destroyed && Engine.Call(c, methodName, args)) found = true;
			if (!found && requireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		public static GameObject Find(string name)
		{
			// Matches the whole name only, whereas Unity's Find also takes a path with slashes to
			// reach a child.
			foreach (GameObject go in Engine.Objects.ToArray()) if (go.m_Active && !go.m_Destroyed && go.name == name) return go;
			return null;
		}
		public static GameObject FindWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Engine.Objects.ToArray()) if (go.m_Active && !go.m_Destroyed && go.tag == tag) list.Add(go);
			return list.ToArray();
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		public T GetComponent<T>() where T : class { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }
		public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
		public Collider collider { get { return m_GameObject.collider; } }
		public Renderer renderer { get { return m_GameObject.renderer; } }
		public GUITexture guiTexture { get { return m_GameObject.guiTexture; } }
		public Animation animation { get { return m_GameObject.animation; } }

		/// <summary>A copy for Instantiate: fields copied, fresh life cycle.</summary>
		internal virtual Component CloneFor(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.m_GameObject = owner;
			c.m_Destroyed = false;
			MonoBehaviour m = c as MonoBehaviour;
			if (m != null) { m.m_Awoken = false; m.m_Started = false; }
			return c;
		}
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class Coroutine { }
	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction { internal float m_Seconds; public WaitForSeconds(float seconds) { m_Seconds = seconds; } }

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started;
		public void Invoke(string methodName, float time)
		{
			MonoBehaviour self = this;
			Engine.s_Timed.Add(new Engine.Timed { owner = this, at = Time.time + time, run = () => Engine.Call(self, methodName) });
		}
		public Coroutine StartCoroutine(IEnumerator routine) { Engine.Step(this, routine); return new Coroutine(); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		/// <summary>
		/// Positions are world positions with no link to the parent, so moving a parent leaves its
		/// children where they are, unlike Unity.
		/// </summary>
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				if (m_Parent != null) m_Parent.m_Children.Remove(this);
				m_Parent = value;
				if (value != null) value.m_Children.Add(this);
			}
		}
		public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }
		public void Translate(float x, float y, float z) { position = position + new Vector3(x, y, z); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 0.00001f ? this / m : zero; } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion { public static Quaternion identity { get { return new Quaternion(); } } }

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf { public static float Abs(float f) { return Math.Abs(f); } }

	public static class Random
	{
		static System.Random s_Random = new System.Random();
		public static int seed { set { s_Random = new System.Random(value); } }
		public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)s_Random.NextDouble() * (max - min); }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1;
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		/// <summary>
		/// Only the left button (0) is tracked; any other button always gives false, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.s_MouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && Engine.s_MouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Engine.s_MouseUp; }
		public static Vector3 mousePosition { get { return Engine.s_MousePos; } }
		public static bool GetKeyDown(KeyCode key) { return Engine.s_Key == key; }
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed sizes, unlike Unity, which reports the real screen; the camera and
		/// raycasts centre on them.
		/// </summary>
		public static int width = 960;
		public static int height = 640;
		public static int sleepTimeout;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	/// <summary>An orthographic camera: one world unit a pixel, the screen centre at the origin.</summary>
	public class Camera : Behaviour
	{
		static Camera s_Main;
		public Color backgroundColor;
		public static Camera main
		{
			get
			{
				// Unity gives null when no enabled camera is tagged MainCamera, but this stub
				// makes one that survives scene loads.
				if (s_Main == null)
				{
					GameObject go = new GameObject("Main Camera");
					go.tag = "MainCamera";
					DontDestroyOnLoad(go);
					s_Main = go.AddComponent<Camera>();
				}
				return s_Main;
			}
		}
		public static Camera mainCamera { get { return main; } }
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, -10000), Vector3.forward);
		}
		public static Vector3 WorldToScreen(Vector3 world) { return new Vector3(world.x + Screen.width / 2f, world.y + Screen.height / 2f, 0); }
	}

	public static class Physics
	{
		/// <summary>Hits the nearest enabled BoxCollider of an active object under the ray.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (GameObject go in Engine.Objects.ToArray())
			{
				if (!go.m_Active || go.m_Destroyed) continue;
				foreach (Component c in go.m_Components)
				{
					BoxCollider box = c as BoxCollider;
					if (box == null || !box.enabled) continue;
					// The ray's direction and the object's scale and rotation are ignored: a box
					// is hit when the ray origin lies inside its x-y extent, and the hit with the
					// smallest front z wins; Unity casts along the direction against any collider,
					// sized by the transform.
					Vector3 centre = go.transform.position + box.center;
					if (Math.Abs(ray.origin.x - centre.x) > box.size.x / 2 || Math.Abs(ray.origin.y - centre.y) > box.size.y / 2) continue;
					float front = centre.z - box.size.z / 2;
					if (front < best) { best = front; hitInfo.collider = box; hitInfo.point = new Vector3(ray.origin.x, ray.origin.y, front); }
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Collider : Component { public bool enabled = true; }
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
	}

	public class Renderer : Component { public bool enabled = true; }

	public class Animation : Behaviour
	{
		public bool isPlaying;
		/// <summary>
		/// Unlike Unity, isPlaying stays true once set, since nothing ever ends the animation, and
		/// Play always reports success.
		/// </summary>
		public bool Play() { isPlaying = true; return true; }
	}

	public class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		Vector2[] m_UV = new Vector2[0];
		int[] m_Triangles = new int[0];
		public void Clear() { m_Vertices = new Vector3[0]; m_UV = new Vector2[0]; m_Triangles = new int[0]; }
		public Vector3[] vertices { get { return m_Vertices; } set { m_Vertices = value ?? new Vector3[0]; } }
		public Vector2[] uv
		{
			get { return m_UV; }
			set { if (value != null && value.Length != m_Vertices.Length) Debug.LogError("Mesh.uv is out of bounds."); else m_UV = value ?? new Vector2[0]; }
		}
		public int[] triangles
		{
			get { return m_Triangles; }
			set
			{
				int[] t = value ?? new int[0];
				if (t.Length % 3 != 0) { Debug.LogError("Mesh.triangles: indices count must be a multiple of 3."); return; }
				foreach (int i in t) if (i < 0 || i >= m_Vertices.Length) { Debug.LogError("Mesh.triangles is out of bounds."); return; }
				m_Triangles = t;
			}
		}
	}

	public class MeshFilter : Component
	{
		Mesh m_Mesh;
		/// <summary>Reading it gives this object its own copy, as Unity does.</summary>
		public Mesh mesh { get { if (m_Mesh == null) m_Mesh = new Mesh(); return m_Mesh; } set { m_Mesh = value; } }
	}

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class GUITexture : Behaviour
	{
		public Texture2D texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		bool m_Mute;
		public bool mute { get { return m_Mute; } set { if (value != m_Mute && isPlaying) Engine.Log("music: " + (value ? "mute " : "unmute ") + Clip); m_Mute = value; } }
		public float volume = 1;
		public bool isPlaying;
		string Clip { get { return clip == null ? "(none)" : clip.name; } }
		/// <summary>
		/// No sound is made: play, pause, stop and mute only log, and isPlaying stays true until
		/// Pause or Stop, even for a clip that does not loop, unlike Unity.
		/// </summary>
		public void Play() { isPlaying = true; Engine.Log("music: play " + Clip + (loop ? " (loop)" : "") + (mute ? " (muted)" : "") + " volume " + volume); }
		public void Pause() { if (isPlaying) Engine.Log("music: pause " + Clip); isPlaying = false; }
		public void Stop() { if (isPlaying) Engine.Log("music: stop " + Clip); isPlaying = false; }
		public void PlayOneShot(AudioClip shot) { Engine.Log("sound: " + (shot == null ? "(none)" : shot.name)); }
	}

	public class AsyncOperation : YieldInstruction { }

	public static class Application
	{
		public static void LoadLevel(string name) { Engine.RequestLevel(name, false); }
		public static AsyncOperation LoadLevelAsync(string name) { Engine.RequestLevel(name, true); return new AsyncOperation(); }
		public static void Quit() { Engine.Log("quit"); Engine.Quit = true; Engine.Broadcast("OnApplicationQuit", null); }
		public static void OpenURL(string url) { Engine.Log("open url: " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log("log: " + message); }
		public static void LogWarning(object message) { Engine.Log("warning: " + message); }
		public static void LogError(object message) { Engine.Log("error: " + message); }
	}

	public static class GUI
	{
		public static bool Button(Rect position, string text)
		{
			// The position is ignored: a button counts as clicked when its label matches the one
			// fed in through Engine.Button, and the click is used up, so only the first matching
			// button that frame sees it.
			if (Engine.s_Button != text) return false;
			Engine.s_Button = null;
			Engine.Log("button: " + text);
			return true;
		}
	}

	/// <summary>Key-value store kept in a JSON file (path: PlayerPrefs.path, from PLAYERPREFS_FILE).</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_Values;
		static string s_Path;
		public static string path
		{
			get { return s_Path ?? (s_Path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json"); }
			set { s_Path = value; s_Values = null; }
		}
		static Dictionary<string, string> Values
		{
			get
			{
				if (s_Values == null)
					s_Values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
				return s_Values;
			}
		}
		/// <summary>
		/// Every write and delete saves the file at once, whereas Unity writes PlayerPrefs to disk
		/// only on Save or on quit.
		/// </summary>
		static void Set(string key, string value) { Values[key] = value; Save(); }
		public static void Save() { File.WriteAllText(path, JsonSerializer.Serialize(Values)); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0) { string v; int i; return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
	}

	/// <summary>A request made at once (at most 3 s); text and error as Unity's WWW gives them.</summary>
	public class WWW : YieldInstruction
	{
		public string text = string.Empty;
		public string error;
		public WWW(string url)
		{
			try
			{
				using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(3) })
				{
					System.Net.Http.HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult();
					text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
					if (!response.IsSuccessStatusCode) error = ((int)response.StatusCode) + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e) { error = e.Message; }
		}
	}
}
