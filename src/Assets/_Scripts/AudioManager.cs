/*
 * Keeps the music's volume and pause state, and its mute flag in GameRunningData, and copies all
 * three onto the m_Music source through Fresh after any one of them changes. Awake publishes the
 * instance in m_pIns, and every setter reads GameRunningData.m_pIns, which must already exist.
 */
using UnityEngine;

/// <summary>
/// 背景音乐的音量、静音、暂停
/// </summary>
public class AudioManager : MonoBehaviour {
	public static AudioManager m_pIns;
	public AudioSource m_Music;
	private float m_Volume = 1f;
	private bool m_Playing = true;

	void Awake () {
		m_pIns = this;
	}

	public void UpdateMusicVolume(float volume)
	{
		m_Volume = volume;
		Fresh();
	}

	public void SetMute(bool mute)
	{
		GameRunningData.m_pIns.bMusicMute = mute;
		Fresh();
	}

	// true：继续播放，false：暂停
	public void SetPause(bool pause)
	{
		m_Playing = pause;
		Fresh();
	}

	public void Fresh()
	{
		// Fresh reapplies volume, mute and pause together, so a call through any one setter also
		// restores the other two on the source.
		m_Music.volume = m_Volume;
		m_Music.mute = GameRunningData.m_pIns.bMusicMute;
		if(m_Playing)
			m_Music.UnPause();
		else
			m_Music.Pause();
	}
}
