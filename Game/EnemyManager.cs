using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The enemies' side of the field and the state of the run.
/// </summary>
public class EnemyManager : MonoBehaviour
{
	public static EnemyManager m_pInstance = null;

	public bool m_bGameOver = false;
	public bool m_bGamePause = false;
	public bool m_bHelpState = false;
	public GameObject m_Fence;
	public GameObject m_UIController;
	public GameObject m_EnemyPrefab;
	public Vector3[] m_EnemyPositions;
	public List<GameObject> m_AliveEnemyList = new List<GameObject>();
	public int m_BossNumber = 0;
	public int m_MonsterNumber = 0;

	void Awake()
	{
		m_pInstance = this;
	}

	/// <summary>
	/// Places the level's enemies from the enemy prefab.
	/// </summary>
	public void InitScript()
	{
		m_bGameOver = false;
		m_bGamePause = false;
		m_bHelpState = false;
		m_AliveEnemyList.Clear();
		for (int i = 0; i < m_EnemyPositions.Length; i++)
		{
			GameObject kEnemy = Instantiate(m_EnemyPrefab, m_EnemyPositions[i], Quaternion.identity) as GameObject;
			kEnemy.name = "Enemy" + i;
			m_AliveEnemyList.Add(kEnemy);
		}
	}

	/// <summary>
	/// Ends the run; the scene's UI controller shows the finish.
	/// </summary>
	public void GameOver(bool bWin)
	{
		if (m_bGameOver)
		{
			return;
		}
		m_bGameOver = true;
		m_UIController.SendMessage("msg_FnishGame", bWin);
	}
}
