// The player: the host's part. It registers the scene builders, starts the first scene and reads
// one command a line from standard input (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using EasyMotion2D;
using UnityEngine;

/// <summary>
/// Runs the game headless from a text script. Main loads a scene and then turns each input line
/// into engine input or field changes, and every command advances frames through Frames. The engine
/// is the only state the methods share.
/// </summary>
public static class Player
{
	public static void Main(string[] args)
	{
		// With no argument the first scene is "Logo". Otherwise the argument must be one of the
		// names Scenes.Register puts in Engine.Scenes.
		Start(args.Length > 0 ? args[0] : "Logo");
		// One frame runs before any input is read, so the first command meets a scene that has
		// already stepped once.
		Frames(1);
		string line;
		// The loop ends on the first of three things: Engine.Quit being set, end of input
		// (ReadLine gives null), or a "quit" line.
		while (!Engine.Quit && (line = Console.ReadLine()) != null)
		{
			// "quit" is matched after trimming and leaves without being echoed, unlike every line
			// passed to Command.
			if (line.Trim() == "quit") break;
			Command(line);
		}
	}

	public static void Start(string scene)
	{
		// Start can begin a fresh run at any time. It resets the engine, registers the scene
		// builders again, and then builds the named scene at once.
		Engine.Reset();
		Scenes.Register();
		Engine.LoadNow(scene);
	}

	public static void Frames(int count)
	{
		// A count of zero or less runs no frame. Once a frame sets Engine.Quit, the rest of the
		// count is dropped.
		for (int i = 0; i < count && !Engine.Quit; i++) Engine.Frame();
	}

	public static void Command(string line)
	{
		// Only spaces separate words; a tab stays inside a word. Runs of spaces give no empty
		// words.
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines whose first word starts with # are neither echoed nor run.
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		Engine.Log("> " + line.Trim());
		switch (words[0])
		{
			// Each case reads its arguments by position from words, so the words after the command
			// must be present in that order.
			case "frames": Frames(int.Parse(words[1])); break;
			// Seconds become whole frames rounded up. For example, if FrameTime were 0.02, "wait
			// 0.5" gives 25 - 0.001 = 24.999, which rounds up to 25. The 0.001 keeps a float
			// result just above 25 from turning into 26 frames.
			case "wait": Frames((int)Math.Ceiling(float.Parse(words[1], CultureInfo.InvariantCulture) / Engine.FrameTime - 0.001f)); break;
			case "tap": Tap(words[1]); break;
			case "press": Press(words[1], words[2], words.Skip(3).ToArray()); break;
			case "set": Set(words[1], words[2], words[3]); break;
			case "drag": Drag(words[1], float.Parse(words[2], CultureInfo.InvariantCulture)); break;
			// The key must be spelled exactly as a KeyCode member, since Enum.Parse here is
			// case-sensitive.
			case "key": Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); Frames(1); break;
			// The button name is every word after "button" joined by single spaces, so names with
			// spaces work.
			case "button": Engine.Button(string.Join(" ", words.Skip(1))); Frames(1); break;
			// Going to the background sends pause before losing focus. "foreground" sends the two
			// in the reverse order.
			case "background": Engine.Broadcast("OnApplicationPause", true); Engine.Broadcast("OnApplicationFocus", false); Frames(1); break;
			case "foreground": Engine.Broadcast("OnApplicationFocus", true); Engine.Broadcast("OnApplicationPause", false); Frames(1); break;
			case "show": Show(); break;
			default: Engine.Log("unknown command: " + words[0]); break;
		}
	}

	/// <summary>
	/// Tries GameObject.Find first. When that gives null, it takes the first object in
	/// Engine.Objects with exactly that name, so Set and Press reach objects that Find does not
	/// return, while Tap and Drag use Find alone.
	/// </summary>
	static GameObject Named(string name)
	{
		GameObject go = GameObject.Find(name);
		return go ?? Engine.Objects.FirstOrDefault(o => o.name == name);
	}

	/// <summary>Press and release the mouse on the object, a frame each.</summary>
	public static void Tap(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) { Engine.Log("no active object " + name); return; }
		BoxCollider box = go.GetComponent<BoxCollider>();
		// Aims at the collider's centre when there is a BoxCollider, otherwise at the object's
		// position.
		Vector3 screen = Camera.WorldToScreen(go.transform.position + (box != null ? box.center : Vector3.zero));
		// Press and release fall in separate frames, so the scripts see a frame with the button
		// down before the one that releases it.
		Engine.MouseDown(screen); Frames(1);
		Engine.MouseUp(screen); Frames(1);
	}

	/// <summary>Press on the object, move it dx to the side over five frames while held, release.</summary>
	public static void Drag(string name, float dx)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) { Engine.Log("no active object " + name); return; }
		// Unlike Tap, this starts from the position alone, without any collider centre.
		Vector3 screen = Camera.WorldToScreen(go.transform.position);
		Engine.MouseDown(screen); Frames(1);
		for (int i = 1; i <= 5; i++)
		{
			// The object itself is moved as well as the pointer. For dx = 100, each step moves the
			// object 20 and puts the pointer at +20, +40, and so on up to +100.
			go.transform.Translate(dx / 5, 0, 0);
			Engine.MouseMove(screen + new Vector3(dx * i / 5, 0, 0)); Frames(1);
		}
		Engine.MouseUp(screen + new Vector3(dx, 0, 0)); Frames(1);
	}

	/// <summary>Sets a public field of a script on that object.</summary>
	public static void Set(string name, string field, string value)
	{
		GameObject go = Named(name);
		FieldInfo fi = null;
		// The lambda assigns fi as a side effect. FirstOrDefault stops at the first component
		// whose type has a public field of that name, so fi is left describing exactly the
		// returned component.
		Component target = go == null ? null : go.GetComponents<Component>().FirstOrDefault(c => (fi = c.GetType().GetField(field)) != null);
		// This covers both a missing object and an object where no component has the field.
		if (target == null) { Engine.Log("no field " + field + " on " + name); return; }
		fi.SetValue(target, Parse(value, fi.FieldType));
		// One frame runs after the change so the scripts can react to it.
		Frames(1);
	}

	// What only billing's answer may reach: a typed command gets no paid purchase.
	static readonly string[] PaidOnly = { "purchaseSucceeded", "OnPurchaseSucceeded", "GooglePurchaseSuccess", "BuyGoldSuccess", "BuyGemSuccess" };

	/// <summary>An EZ GUI button on that object calls the method, each word an argument (or one, joined).</summary>
	public static void Press(string name, string method, string[] args)
	{
		// The refusal comes before any lookup. It matches the exact method name only.
		if (PaidOnly.Contains(method)) { Engine.Log("refused: only billing's answer reaches " + method); return; }
		GameObject go = Named(name);
		if (go == null) { Engine.Log("no object " + name); return; }
		// Walks each component's types from the most derived up to, but not including,
		// MonoBehaviour. DeclaredOnly searches each level once, and NonPublic lets private
		// handlers be called.
		foreach (Component c in go.GetComponents<Component>())
			for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				// A method with exactly as many parameters as words is preferred. Otherwise, for
				// two or more words, a one-parameter method is taken. For example, "press Dialog
				// SetName Big Tree" with SetName(string) passes "Big Tree".
				MethodInfo mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == method && (m.GetParameters().Length == args.Length || (args.Length > 1 && m.GetParameters().Length == 1)))
					.OrderBy(m => m.GetParameters().Length == args.Length ? 0 : 1).FirstOrDefault();
				if (mi == null) continue;
				ParameterInfo[] ps = mi.GetParameters();
				// In the joined case, the words are rejoined with single spaces and parsed as that
				// one parameter's type.
				object[] pass = ps.Length == args.Length ? ps.Select((p, i) => Parse(args[i], p.ParameterType)).ToArray() : new[] { Parse(string.Join(" ", args), ps[0].ParameterType) };
				// An exception thrown inside the called method is logged with its type, message
				// and stack, and the frame still runs.
				try { mi.Invoke(c, pass); }
				catch (TargetInvocationException e) { Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace); }
				// Only the first matching method is called, followed by one frame; later
				// components are not tried.
				Frames(1);
				return;
			}
		// Reached only when no component at any level had a matching method.
		Engine.Log("no method " + method + " on " + name);
	}

	static object Parse(string arg, Type type)
	{
		// Enum.Parse takes a member name (case-sensitive) or a number.
		if (type.IsEnum) return Enum.Parse(type, arg);
		if (type == typeof(string)) return arg;
		// The invariant culture makes "0.5" parse with a dot whatever the machine's locale.
		return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
	}

	/// <summary>The screen as text: each active object that shows something.</summary>
	public static void Show()
	{
		foreach (GameObject go in Engine.Objects.ToArray())
		{
			// Inactive objects are left out of the listing entirely.
			if (!go.active) continue;
			List<string> parts = new List<string>();
			foreach (Component c in go.GetComponents<Component>())
			{
				// This is an else-if chain, so each component is described by the first type it
				// matches. EasyMotion2D.SpriteRenderer derives from Renderer, so it has to be
				// tested before the generic Renderer case further down.
				if (c is SpriteText) { if (((SpriteText)c).Text != string.Empty) parts.Add("text \"" + ((SpriteText)c).Text + "\""); }
				else if (c is BitmapFontTextRenderer) { if (((BitmapFontTextRenderer)c).text != string.Empty) parts.Add("text \"" + ((BitmapFontTextRenderer)c).text + "\""); }
				else if (c is UIPanelManager) parts.Add("panel " + ((UIPanelManager)c).CurrentPanel);
				else if (c is UIStateToggleBtn) parts.Add("state " + ((UIStateToggleBtn)c).StateNum);
				else if (c is UISlider) parts.Add("value " + ((UISlider)c).Value.ToString("0.###", CultureInfo.InvariantCulture));
				else if (c is SpriteAnimation)
				{
					SpriteAnimation a = (SpriteAnimation)c;
					// A stopped animation still reports its last clip, as "clip" instead of
					// "playing".
					if (a.clip != null) parts.Add((a.isPlaying ? "playing " : "clip ") + a.clip.name);
				}
				else if (c is EasyMotion2D.SpriteRenderer)
				{
					EasyMotion2D.SpriteRenderer r = (EasyMotion2D.SpriteRenderer)c;
					// Only sprite slots that carry an override sprite are listed.
					List<string> sprites = r.spriteTransforms.Where(t => t.overrideSprite != null).Select(t => t.name + "=" + t.overrideSprite.name).ToList();
					if (!r.enabled) parts.Add("hidden");
					if (r.color.a < 1) parts.Add("alpha " + r.color.a.ToString("0.##", CultureInfo.InvariantCulture));
					if (sprites.Count > 0) parts.Add("sprites " + string.Join(", ", sprites));
					else if (r.enabled && go.GetComponent<SpriteAnimation>() == null) parts.Add("shown");
				}
				else if (c is GUITexture)
				{
					GUITexture g = (GUITexture)c;
					parts.Add("texture " + (g.texture == null ? "none" : g.texture.name) + " alpha " + g.color.a.ToString("0.##", CultureInfo.InvariantCulture));
				}
				else if (c is MeshFilter)
				{
					Mesh m = ((MeshFilter)c).mesh;
					// The triangle index array holds three indices per triangle, hence the
					// division by 3.
					parts.Add("mesh " + m.vertices.Length + " vertices, " + m.triangles.Length / 3 + " triangles");
				}
				else if (c is Renderer && !((Renderer)c).enabled) parts.Add("hidden");
				else if (c is Animation && ((Animation)c).isPlaying) parts.Add("animation playing");
			}
			Vector3 at = go.transform.position, scale = go.transform.localScale;
			// Positions are printed only for enemies and the ItemDragPanel, to one decimal.
			if (go.GetComponent<Enemy>() != null || go.name == "ItemDragPanel") parts.Add("at " + at.x.ToString("0.#", CultureInfo.InvariantCulture) + ", " + at.y.ToString("0.#", CultureInfo.InvariantCulture));
			if (go.GetComponent<Fence>() != null) parts.Add("hp " + go.GetComponent<Fence>().m_HP.ToString("0.#", CultureInfo.InvariantCulture));
			// Only the x scale is checked and printed.
			if (scale.x != 1) parts.Add("scale " + scale.x.ToString("0.##", CultureInfo.InvariantCulture));
			// An object with nothing to report is not printed. Otherwise its parts are joined as
			// "name: part; part".
			if (parts.Count > 0) Engine.Log(go.name + ": " + string.Join("; ", parts));
		}
	}
}
