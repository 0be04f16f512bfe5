// Stand-in for the EasyMotion2D plug-in: sprite animation clips that advance with game time and send
// their events to their object as OnAnimEventTrigger; sprite renderers and bitmap-font labels that hold
// what is set on them. The clips are the game's art, which is not here: the start gives blank ones.
using System.Collections.Generic;
using UnityEngine;

namespace EasyMotion2D
{
	public class Sprite : Object { }

	public class SpriteTransform
	{
		public Sprite overrideSprite;
	}

	public class SpriteAnimationEvent
	{
		public float time;
		public string stringParameter;
	}

	public class SpriteAnimationClip
	{
		public string name;
		public float length = 1f;
		public bool loop;
		public List<SpriteAnimationEvent> events = new List<SpriteAnimationEvent>();
	}

	public class SpriteAnimation : MonoBehaviour
	{
		public List<SpriteAnimationClip> clips = new List<SpriteAnimationClip>();
		SpriteAnimationClip m_Playing;
		float m_Time;
		bool m_Paused;

		public bool Play(string name)
		{
			SpriteAnimationClip clip = clips.Find(c => c.name == name);
			if (clip == null) return false;
			m_Playing = clip;
			m_Time = 0;
			m_Paused = false;
			return true;
		}

		public void StopAll() { m_Playing = null; }

		public void Pause(string name)
		{
			if (m_Playing != null && m_Playing.name == name) m_Paused = true;
		}

		void Update()
		{
			if (m_Playing == null || m_Paused) return;
			SpriteAnimationClip clip = m_Playing;
			float from = m_Time;
			m_Time += Time.deltaTime;
			bool end = m_Time >= clip.length;
			Fire(clip, from, end ? clip.length : m_Time, end);
			if (!end || m_Playing != clip) return;
			if (!clip.loop) { m_Playing = null; return; }
			m_Time -= clip.length;
			Fire(clip, 0f, m_Time, false);
		}

		void Fire(SpriteAnimationClip clip, float from, float to, bool inclusive)
		{
			foreach (SpriteAnimationEvent e in clip.events.ToArray())
				if (e.time >= from && (e.time < to || inclusive && e.time <= to) && m_Playing == clip && gameObject.activeInHierarchy)
					SendMessage("OnAnimEventTrigger", e);
		}
	}

	public class SpriteRenderer : MonoBehaviour
	{
		public int depth;
		public Color color = Color.white;
		readonly Dictionary<string, SpriteTransform> m_Transforms = new Dictionary<string, SpriteTransform>();

		public SpriteTransform GetSpriteTransform(string name)
		{
			SpriteTransform t;
			if (!m_Transforms.TryGetValue(name, out t)) m_Transforms[name] = t = new SpriteTransform();
			return t;
		}
	}

	public class BitmapFontTextRenderer : MonoBehaviour
	{
		public string text = "";
	}
}
