using UnityEngine;

/// <summary>
/// Plays the sound clips by name, only while sound is on.
/// </summary>
public class SoundController : MonoBehaviour
{
	public static SoundController m_pIns = null;

	public AudioClip[] m_Clips;
	private AudioSource m_Source;

	void Awake()
	{
		m_pIns = this;
		DontDestroyOnLoad(gameObject);
		m_Source = GetComponent<AudioSource>();
	}

	public void PlaySoundByName(string clipName)
	{
		if (!GameRunningData.m_pIns.m_bSoundOn)
		{
			return;
		}
		foreach (AudioClip kClip in m_Clips)
		{
			if (kClip.name == clipName)
			{
				m_Source.PlayOneShot(kClip);
				return;
			}
		}
		Debug.LogWarning("No sound named " + clipName);
	}
}
