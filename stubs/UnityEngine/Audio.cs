// Stand-in for the Unity engine: AudioClip and AudioSource. There is no sound device here: what plays
// is recorded in AudioSource.Played, and a clip counts as playing for its length in real time.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public static readonly List<string> Played = new List<string>();

		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool mute;
		float m_Started = float.MinValue;
		bool m_Paused;

		public bool isPlaying
		{
			get { return clip != null && !m_Paused && (loop ? m_Started > float.MinValue : Time.realtimeSinceStartup < m_Started + clip.length); }
		}

		public void Play()
		{
			m_Started = Time.realtimeSinceStartup;
			m_Paused = false;
			if (clip != null && !mute) Played.Add(clip.name);
		}

		public void Stop() { m_Started = float.MinValue; m_Paused = false; }

		public void Pause() { m_Paused = true; }

		public void UnPause() { m_Paused = false; }
	}
}
