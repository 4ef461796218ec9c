// Stand-in for the Unity engine's host loop: scene loading by a registered builder, the frame
// loop (Awake, Start, FixedUpdate, Update, Invoke, coroutines, OnGUI, end-of-frame Destroy) and
// the input a player types. Not Unity code: written from what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static readonly List<string> Output = new List<string>();
		public static bool Echo = true;
		public static bool Quit;
		public static string LoadedLevel = string.Empty;
		internal static bool s_Building;
		static string s_PendingLevel;
		static float s_AsyncAt = -1;
		static readonly List<Object> s_Destroy = new List<Object>();
		internal static readonly List<Action> s_NextFrame = new List<Action>();
		internal static readonly List<Timed> s_Timed = new List<Timed>();
		internal static bool s_MouseDown, s_MouseHeld, s_MouseUp;
		internal static Vector3 s_MousePos;
		internal static KeyCode? s_Key;
		internal static string s_Button;
		public static float Unscaled;
		internal static float s_FixedAccum;

		internal class Timed { public MonoBehaviour owner; public float at; public Action run; public IEnumerator routine; }

		public static void Log(string line)
		{
			Output.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		/// <summary>Destroys everything, resets time and input: a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Objects.ToArray()) DestroyNow(go);
			Objects.Clear(); s_Destroy.Clear(); s_NextFrame.Clear(); s_Timed.Clear();
			s_PendingLevel = null; s_AsyncAt = -1; Quit = false; LoadedLevel = string.Empty;
			Time.timeScale = 1; Time.time = 0; Time.deltaTime = 0; Unscaled = 0; s_FixedAccum = 0;
			s_MouseDown = s_MouseHeld = s_MouseUp = false; s_Key = null; s_Button = null;
			Output.Clear();
		}

		public static void LoadNow(string name)
		{
			foreach (GameObject go in Objects.ToArray())
				if (!go.m_DontDestroy && go.transform.root.gameObject.m_DontDestroy == false) DestroyNow(go);
			Action builder;
			if (!Scenes.TryGetValue(name, out builder)) { Debug.LogError("Level '" + name + "' couldn't be loaded"); return; }
			LoadedLevel = name;
			Log("scene: " + name);
			s_Building = true;
			try { builder(); } finally { s_Building = false; }
			foreach (GameObject go in Objects.ToArray()) go.AwakeAll();
		}

		internal static void RequestLevel(string name, bool async)
		{
			s_PendingLevel = name;
			// An async load here switches scene only once 3.5 s of unscaled time have passed since
			// the request, checked at the end of a frame; Unity's LoadLevelAsync has no fixed wait
			// and switches as soon as loading is done.
			s_AsyncAt = async ? Unscaled + 3.5f : -1;
		}

		public static void Frame()
		{
			Unscaled += FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			List<Action> next = new List<Action>(s_NextFrame); s_NextFrame.Clear();
			foreach (Action a in next) a();
			List<MonoBehaviour> all = Live();
			foreach (MonoBehaviour m in all) if (m.gameObject.active) m.gameObject.AwakeAll();
			foreach (MonoBehaviour m in all) if (Runs(m) && !m.m_Started) { m.m_Started = true; Call(m, "Start"); }
			s_FixedAccum += Time.deltaTime;
			while (s_FixedAccum >= FrameTime - 0.0001f)
			{
				s_FixedAccum -= FrameTime;
				foreach (MonoBehaviour m in all) if (Runs(m) && m.m_Started) Call(m, "FixedUpdate");
			}
			foreach (MonoBehaviour m in all) if (Runs(m) && m.m_Started) Call(m, "Update");
			foreach (Timed t in s_Timed.ToArray())
			{
				if (!s_Timed.Contains(t)) continue;
				if (t.owner == null) { s_Timed.Remove(t); continue; }
				if (Time.time + 0.00001f < t.at) continue;
				s_Timed.Remove(t);
				if (t.routine != null) Step(t.owner, t.routine); else t.run();
			}
			// OnGUI runs once a frame here, whereas Unity calls it several times a frame, once for
			// layout and once for each input and repaint event.
			foreach (MonoBehaviour m in all) if (Runs(m) && m.m_Started) Call(m, "OnGUI");
			s_MouseDown = s_MouseUp = false; s_Key = null; s_Button = null;
			foreach (Object o in s_Destroy.ToArray()) DestroyNow(o);
			s_Destroy.Clear();
			if (s_PendingLevel != null && (s_AsyncAt < 0 || Unscaled >= s_AsyncAt))
			{
				string level = s_PendingLevel; s_PendingLevel = null;
				LoadNow(level);
			}
		}

		public static void Broadcast(string message, object arg)
		{
			foreach (MonoBehaviour m in Live()) if (m.gameObject.active) Call(m, message, arg);
		}

		static bool Runs(MonoBehaviour m) { return !m.m_Destroyed && m.enabled && m.gameObject.active && !m.gameObject.m_Destroyed; }

		static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Objects.ToArray())
				foreach (Component c in go.m_Components.ToArray())
					if (c is MonoBehaviour && !c.m_Destroyed) list.Add((MonoBehaviour)c);
			return list;
		}

		internal static MethodInfo Find(Type t, string name, int args)
		{
			for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == args) return mi;
			return null;
		}

		internal static bool Call(Component c, string name, params object[] args)
		{
			MethodInfo mi = Find(c.GetType(), name, args.Length);
			if (mi == null && args.Length == 1) mi = Find(c.GetType(), name, 0);
			if (mi == null) return false;
			object[] pass = mi.GetParameters().Length == 0 ? new object[0] : args;
			if (pass.Length == 1 && pass[0] != null && !mi.GetParameters()[0].ParameterType.IsInstanceOfType(pass[0]))
				pass = new object[] { Convert.ChangeType(pass[0], mi.GetParameters()[0].ParameterType) };
			object ret;
			try { ret = mi.Invoke(c, pass); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + c.GetType().Name + "." + name + "\n" + e.InnerException.StackTrace); return true; }
			if (ret is IEnumerator) ((MonoBehaviour)c).StartCoroutine((IEnumerator)ret);
			return true;
		}

		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); return; }
			if (!more) return;
			// Only WaitForSeconds delays a coroutine here; anything else yielded, such as a WWW,
			// an AsyncOperation or a nested coroutine, resumes it next frame, whereas Unity waits
			// until that request, load or routine is done.
			float wait = routine.Current is WaitForSeconds ? ((WaitForSeconds)routine.Current).m_Seconds : 0;
			s_Timed.Add(new Timed { owner = owner, routine = routine, at = Time.time + wait + (wait == 0 ? 0.00001f : 0) });
		}

		internal static void Destroy(Object o) { if (!s_Destroy.Contains(o)) s_Destroy.Add(o); }

		internal static void DestroyNow(Object o)
		{
			if (o == null) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.m_Children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.m_Components.ToArray()) DestroyNow(c);
				go.m_Destroyed = true;
				Objects.Remove(go);
				if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
				return;
			}
			Component comp = o as Component;
			if (comp != null)
			{
				if (comp is MonoBehaviour && ((MonoBehaviour)comp).m_Awoken) Call(comp, "OnDestroy");
				comp.m_Destroyed = true;
				comp.gameObject.m_Components.Remove(comp);
				s_Timed.RemoveAll(t => t.owner == comp);
				return;
			}
			o.m_Destroyed = true;
		}

		// Input the player types.
		public static void MouseDown(Vector3 pos) { s_MousePos = pos; s_MouseDown = true; s_MouseHeld = true; }
		public static void MouseMove(Vector3 pos) { s_MousePos = pos; }
		public static void MouseUp(Vector3 pos) { s_MousePos = pos; s_MouseUp = true; s_MouseHeld = false; }
		public static void Key(KeyCode key) { s_Key = key; }
		public static void Button(string label) { s_Button = label; }
	}
}
