/*
 * Fills the top status bar every frame with gold, gems and the chapter and level, and handles its
 * start and main menu buttons. Invoke_StartGame hands off to the survive or demo controller based
 * on surviveJudge, then saves the profile.
 */
using UnityEngine;
/// <summary>
/// Top bar control.
/// </summary>
public class StatusTopBarControler : MonoBehaviour
{
	public SpriteText existGold;
	public SpriteText existGem;
	public SpriteText currentLevelText;
	public GameObject statusBarUIRoot;
	public GameObject surviveUIRoot;
	public GameObject surviveUIController;
	public GameObject addGold;
	private BoxCollider box;
	
	public void DisplayMoney()
	{
		existGold.Text = GameRunningData.m_pIns.m_GlobleMoney + string.Empty;
		existGem.Text = GameRunningData.m_pIns.m_GlobleGem + string.Empty;
		
		// Each chapter holds 16 levels. For example, chapter 2 and level 20 give 20 - 1*16 = 4,
		// shown as "2 4"; a result of 0 or below falls back to the raw level.
		int multiple = GameRunningData.m_pIns.m_CurrentSelectChapter - 1;
		int levelInChapter = GameRunningData.m_pIns.m_CurrentSelectLevel - multiple * 16;
		if (levelInChapter <= 0)
		{
			levelInChapter = GameRunningData.m_pIns.m_CurrentSelectLevel;
		}
		if (GameRunningData.m_pIns.surviveJudge)
		{
			// In survive mode the level text is blank.
			currentLevelText.Text = string.Empty;
		}
		else
		{
			currentLevelText.Text = "      " + GameRunningData.m_pIns.m_CurrentSelectChapter + "   " + levelInChapter;
		}
	}

	public void Invoke_StartGame()
	{
		SoundController.m_pIns.PlaySoundByName("YX001");
		if (GameRunningData.m_pIns.surviveJudge)
		{
			MenuSurviveController.usingIn.Restart();
		}
		else
		{
			MenuDemoController.usingIn.Restart();
		}
		// The profile is saved even when Restart returns early because no NPC is equipped.
		ProfileManager.GetSingleton().SaveProfile();
	}
	
	public void Invoke_MainMenu()
	{		
		GameRunningData.m_pIns.LoadScene("MainMenu");
	}
	
	// Use this for initialization
	void Start ()
	{
		DisplayMoney();
		box = addGold.GetComponent("BoxCollider") as BoxCollider;
	}

	private void Update()
	{
		DisplayMoney();
		// The addGold collider size and center are set again every frame.
		box.size = new Vector3(250, 90, 10);
		box.center = new Vector3(-90, 0, 0);
	}

}
