/*
 * Plays sound effects by clip name. The first request for a name adds an AudioSource for that clip
 * to this object, and later requests reuse it. The mute flag is kept in GameRunningData and is
 * only checked when a play starts, so muting does not stop a sound that is already playing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 音效：按名字播放（静音时不播放）
/// </summary>
public class SoundController : MonoBehaviour {
	public static SoundController m_pIns;
	public AudioClip[] m_Sounds;
	private Dictionary<string, AudioSource> m_Sources = new Dictionary<string, AudioSource>();

	void Awake () {
		m_pIns = this;
	}

	private AudioSource GetSource(string name)
	{
		AudioSource source;
		if(!m_Sources.TryGetValue(name, out source))
		{
			for(int i = 0; i < m_Sounds.Length; i++)
			{
				if(m_Sounds[i].name == name)
				{
					source = gameObject.AddComponent<AudioSource>();
					source.clip = m_Sounds[i];
					m_Sources[name] = source;
				}
			}
			// An unknown name is not cached, so it is searched for and warned about again on every
			// call.
			if(source == null)
				Debug.LogWarning("SoundController: no sound " + name);
		}
		return source;
	}

	public void PlaySoundByName(string name)
	{
		if(GameRunningData.m_pIns.bSoundMute)
			return;
		AudioSource source = GetSource(name);
		if(source != null)
			source.Play();
	}

	// 同一个音效正在播放时不再播放
	public void PlaySoundByNameSolo(string name)
	{
		// This lookup creates the source even while sound is muted.
		AudioSource source = GetSource(name);
		if(source != null && source.isPlaying)
			return;
		PlaySoundByName(name);
	}

	public void SetMute(bool mute)
	{
		GameRunningData.m_pIns.bSoundMute = mute;
	}
}
