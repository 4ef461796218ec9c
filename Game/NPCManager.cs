using UnityEngine;

/// <summary>
/// The helpers' side of the field: dragging allowed or not, the mode, and the hit rate.
/// </summary>
public class NPCManager : MonoBehaviour
{
	public static NPCManager m_pInstance = null;

	public bool CanDrag = false;
	public bool m_IsSurviveMode = false;
	public int m_ShootNumber = 0;
	public int m_HitNumber = 0;

	/// <summary>
	/// Hits over shots, 0 with no shots.
	/// </summary>
	public float HitRate
	{
		get { return m_ShootNumber == 0 ? 0 : (float)m_HitNumber / m_ShootNumber; }
	}

	void Awake()
	{
		m_pInstance = this;
	}

	public void InitScript()
	{
		m_ShootNumber = 0;
		m_HitNumber = 0;
	}
}
