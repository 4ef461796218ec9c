using UnityEngine;

/// <summary>
/// The tutorial: shows the hint of the step it is given. The level-2 talent hint (step 4) and the
/// last level-3 item step (7) set their unlock flags, so the hooks stop.
/// </summary>
public class TeachManager : MonoBehaviour
{
	public static TeachManager m_pIns = null;

	public int iItemIndex = 0;
	public int iTeach = 0;

	private EasyMotion2D.SpriteAnimation m_HintAnimation;
	private EasyMotion2D.SpriteRenderer m_HintRenderer;

	void Awake()
	{
		m_pIns = this;
		m_HintAnimation = GetComponent<EasyMotion2D.SpriteAnimation>();
		m_HintRenderer = GetComponent<EasyMotion2D.SpriteRenderer>();
	}

	public void TeachTalentMenu()
	{
		ShowHint("TeachTalent" + iTeach);
		if (iTeach == 4)
		{
			GameRunningData.m_pIns.m_bUnlock_NPC_TEACH_4 = true;
		}
	}

	public void TeachItemMenu()
	{
		ShowHint("TeachItem" + iItemIndex);
		if (iItemIndex == 5)
		{
			GameRunningData.m_pIns.m_bUnlock_NPC_TEACH_5 = true;
		}
		if (iItemIndex == 7)
		{
			GameRunningData.m_pIns.m_bUnlock_NPC_TEACH_7 = true;
		}
	}

	void ShowHint(string hintName)
	{
		m_HintRenderer.enabled = true;
		m_HintAnimation.StopAll();
		m_HintAnimation.Play(hintName);
	}

	public void PauseGame(bool bPause)
	{
		GameRunningData.m_pIns.m_bTeachStopGame = bPause;
		m_HintRenderer.enabled = bPause;
	}
}
