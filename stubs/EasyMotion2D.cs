// Stand-in for the EasyMotion2D sprite animation plug-in: only the members the scripts call.
// Clips and their events are scene data (AddClip); a clip's events reach the object as
// OnAnimEventTrigger(SpriteAnimationEvent) when the clip gets there. Not the plug-in's code.
using System.Collections.Generic;
using UnityEngine;

namespace EasyMotion2D
{
	public class Sprite : Object { public Sprite(string name) { this.name = name; } }

	public class SpriteTransform
	{
		public string name;
		public Sprite overrideSprite;
	}

	public enum SpriteRendererUpdateMode { OnDemand, OnAlways }

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		internal Dictionary<string, SpriteTransform> m_Transforms = new Dictionary<string, SpriteTransform>();
		public IEnumerable<SpriteTransform> spriteTransforms { get { return m_Transforms.Values; } }
		public SpriteTransform GetSpriteTransform(string name)
		{
			SpriteTransform t;
			if (!m_Transforms.TryGetValue(name, out t)) m_Transforms[name] = t = new SpriteTransform { name = name };
			return t;
		}
		internal override Component CloneFor(GameObject owner)
		{
			SpriteRenderer r = (SpriteRenderer)base.CloneFor(owner);
			r.m_Transforms = new Dictionary<string, SpriteTransform>();
			return r;
		}
	}

	public class SpriteAnimationEvent { public string stringParameter; public float time; }

	public class SpriteAnimationClip
	{
		public string name;
		public float length;
		public bool loop;
		public List<SpriteAnimationEvent> events = new List<SpriteAnimationEvent>();
	}

	public class SpriteAnimationState
	{
		public float speed = 1;
		public float time;
		public SpriteAnimationClip clip;
	}

	public class SpriteAnimation : MonoBehaviour
	{
		Dictionary<string, SpriteAnimationState> m_States = new Dictionary<string, SpriteAnimationState>();
		SpriteAnimationState m_Playing;
		public SpriteAnimationClip clip;
		/// <summary>Scene data: play the default clip at start.</summary>
		public bool playAutomatically;
		public bool isPlaying { get { return m_Playing != null; } }

		/// <summary>Scene data: a clip of this length, with events (name at time).</summary>
		public SpriteAnimationClip AddClip(string name, float length, params object[] events)
		{
			SpriteAnimationClip c = new SpriteAnimationClip { name = name, length = length };
			for (int i = 0; i + 1 < events.Length; i += 2)
				c.events.Add(new SpriteAnimationEvent { stringParameter = (string)events[i], time = (float)events[i + 1] });
			m_States[name] = new SpriteAnimationState { clip = c };
			return c;
		}

		public SpriteAnimationState this[string name]
		{
			get
			{
				SpriteAnimationState s;
				if (!m_States.TryGetValue(name, out s)) m_States[name] = s = new SpriteAnimationState { clip = new SpriteAnimationClip { name = name, length = 1, loop = true } };
				return s;
			}
		}

		public bool Play(string name)
		{
			m_Playing = this[name];
			m_Playing.time = 0;
			clip = m_Playing.clip;
			return true;
		}

		public void StopAll() { m_Playing = null; }

		void Start() { if (playAutomatically && clip != null && m_Playing == null) Play(clip.name); }

		void Update()
		{
			SpriteAnimationState s = m_Playing;
			if (s == null) return;
			float from = s.time;
			s.time += Time.deltaTime * s.speed;
			foreach (SpriteAnimationEvent e in s.clip.events.ToArray())
				if (e.time > from - 0.00001f && e.time <= s.time && !(from > 0 && e.time <= from))
					gameObject.Send("OnAnimEventTrigger", new object[] { e }, false);
			if (s.time >= s.clip.length && m_Playing == s)
			{
				if (s.clip.loop) s.time = 0; else m_Playing = null;
			}
		}

		internal override Component CloneFor(GameObject owner)
		{
			SpriteAnimation a = (SpriteAnimation)base.CloneFor(owner);
			a.m_States = new Dictionary<string, SpriteAnimationState>();
			foreach (KeyValuePair<string, SpriteAnimationState> kv in m_States)
				a.m_States[kv.Key] = new SpriteAnimationState { clip = kv.Value.clip };
			a.m_Playing = null;
			return a;
		}
	}

	public class BitmapFontTextRenderer : MonoBehaviour { public string text = string.Empty; }

	public class GUIElement : MonoBehaviour
	{
		public SpriteRendererUpdateMode updateMode;
		public Vector2 position;
	}
}
