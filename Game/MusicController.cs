using UnityEngine;

/// <summary>
/// Plays the music through AudioManager: index 0 the original music, 1 the win, 2 the loss.
/// </summary>
public class MusicController : MonoBehaviour
{
	public static MusicController m_pIns = null;

	public AudioSource[] m_Musics;

	void Awake()
	{
		m_pIns = this;
		DontDestroyOnLoad(gameObject);
	}

	public void InitScript()
	{
		PlayOriginalMusic();
	}

	public void PlayOriginalMusic()
	{
		PlayMusicByIndex(0, true);
	}

	public void PlayMusicByIndex(int index, bool bLoop)
	{
		AudioSource kSource = m_Musics[index];
		// The same music already playing goes on.
		if (AudioManager.m_pIns.m_MusicSource == kSource && kSource.isPlaying)
		{
			return;
		}
		kSource.mute = !GameRunningData.m_pIns.m_bMusicOn;
		AudioManager.m_pIns.SetSourceAndPlay(kSource, bLoop);
	}

	void OnApplicationPause(bool bPause)
	{
		AudioManager.m_pIns.SetPause(!bPause);
	}
}
