using UnityEngine;

/// <summary>
/// An enemy in the field: in EnemyManager's list while it lives; a fire bomb knocks it back.
/// </summary>
public class Enemy : MonoBehaviour
{
	public void MSG_Game(MsgItemFireBomb msg)
	{
		transform.position = transform.position + msg.m_Direction.normalized * msg.m_Power;
	}

	void OnDestroy()
	{
		if (EnemyManager.m_pInstance != null)
		{
			EnemyManager.m_pInstance.m_AliveEnemyList.Remove(gameObject);
		}
	}
}
