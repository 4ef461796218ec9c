using UnityEngine;

/// <summary>
/// Counts the level's time down from 180 seconds, stopped while the game is paused or over.
/// </summary>
public class GameTimer : MonoBehaviour
{
	public static GameTimer m_pInstance = null;

	public float m_GameTime = 180;
	public string m_GameTimeString = "03:00";
	public SpriteText m_TimeText;

	void Awake()
	{
		m_pInstance = this;
	}

	public void InitScript()
	{
		m_GameTime = 180;
		UpdateString();
	}

	void Update()
	{
		if (EnemyManager.m_pInstance.m_bGamePause || EnemyManager.m_pInstance.m_bGameOver || GameRunningData.m_pIns.m_bTeachStopGame)
		{
			return;
		}
		m_GameTime -= Time.deltaTime;
		if (m_GameTime < 0)
		{
			m_GameTime = 0;
		}
		UpdateString();
	}

	void UpdateString()
	{
		int kSeconds = (int)m_GameTime;
		m_GameTimeString = (kSeconds / 60).ToString("00") + ":" + (kSeconds % 60).ToString("00");
		m_TimeText.Text = m_GameTimeString;
	}
}
