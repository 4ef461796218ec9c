/*
 * Keeps one music AudioSource playing across scene loads and applies a stored volume, mute and
 * pause state to it. Awake puts the latest instance in the static field, SetSourceAndPlay swaps in
 * a new source, and the other methods act on the current source, doing nothing when none is set.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager m_pIns = null;

    public AudioSource m_MusicSource;   //the music AudioSource  
    public float m_MusicVolume = 1.0f;  //the music volume  
    public float m_SoundVolume = 1.0f;   //the sound volume  

    /// <summary>
    /// True means playing; it changes only when SetPause reaches a source.
    /// </summary>
    public bool m_bEnablePlay = true;

	void Awake()
	{
        m_pIns = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>  
    /// Update volume  
    /// </summary>  
    public void UpdateMusicVolume(float volume)
    {
        // Stored before the null check so a source set later picks up this volume.
        m_MusicVolume = volume;

        if (null == m_MusicSource)
        {
            return;
        }
        m_MusicSource.volume = m_MusicVolume;
    }

    /// <summary>  
    /// SetMusicSource  
    /// </summary>  
    public void SetSourceAndPlay(AudioSource audioSource, bool IsLoop)
    {
        if (audioSource != null)
        {
            if (m_MusicSource != null)
            {
                // Stops the previous track so two never play at once.
                m_MusicSource.Stop();
            }
            m_MusicSource = audioSource;
            audioSource.loop = IsLoop;
            audioSource.volume = m_MusicVolume;
            audioSource.Play();
        }
        else
        {
            Debug.LogError("audioSource at SetSource in AudioManager");
        }
    }

    public void SetMute(bool able)
    {
        if (null == m_MusicSource)
        {
            return;
        }

        m_MusicSource.mute = able;
    }

    public void SetPause(bool able)
    {
        // True resumes and false pauses; a call matching the current state returns early.
        if (m_bEnablePlay == able)
        {
            return;
        }


        if (m_MusicSource == null)
        {
            return;
        }

        if (able)
        {
            m_MusicSource.Play();
        }
        else
        {
            m_MusicSource.Pause();
        }

        m_bEnablePlay = able;
    }
}
