/*
 * Awake stores this component as the static instance; PlayMusicByIndex plays m_Musics[index] on
 * its single AudioSource and calls AudioManager's Fresh just before Play.
 */
using UnityEngine;

/// <summary>
/// 背景音乐：1 天赋界面，2 战斗，3 BOSS，4 商店
/// </summary>
public class MusicController : MonoBehaviour {
	public static MusicController m_pIns;
	public AudioClip[] m_Musics;
	public AudioSource m_Music;

	void Awake () {
		m_pIns = this;
	}

	public void PlayMusicByIndex(int index, bool loop)
	{
		m_Music.clip = m_Musics[index];
		m_Music.loop = loop;
		AudioManager.m_pIns.Fresh();
		m_Music.Play();
	}
}
