/*
 * Restart and Return switch between the play scene and the menus by toggling roots, then start or
 * tear down the field. Each manager is reached by SendMessage or through its static instance.
 */
using UnityEngine;

/// <summary>
/// Normal mode, the twin of MenuSurviveController: Restart starts the level, Return goes back to
/// the status bar and the shop.
/// </summary>
public class MenuDemoController : MonoBehaviour
{
	public static MenuDemoController usingIn;

	public GameObject managerNPC;
	public GameObject managerEnemy;
	public GameObject demoSceneRoot;
	public GameObject statusBarUIRoot;
	public GameObject gameUIController;
	public GameObject talentUIController;
	public GameObject fence;
	public GameObject mainPanle;
	public GameObject shopUIRoot;
	public GameObject panelUIController;
	public GameObject musicController;

	void Awake()
	{
		usingIn = this;
	}

	public void Restart()
	{
		GameRunningData.m_pIns.isGaming = true;
		fence.SetActiveRecursively(true);
		shopUIRoot.SetActiveRecursively(false);
		statusBarUIRoot.SetActiveRecursively(false);
		demoSceneRoot.SetActiveRecursively(true);
		mainPanle.SetActiveRecursively(true);
		gameUIController.SendMessage("InitScript");
		gameUIController.SendMessage("Invoke_MainPanelInitGame");

		// Runs before the InitScript calls: Destroy takes effect at the end of the frame and the
		// search sees only existing objects, so the enemies InitScript creates next are not
		// removed.
		DestroyWithTag("Enemy");
		DestroyWithTag("NPC");
		DestroyWithTag("Effect");
		DestroyWithTag("EnemyBullet");
		DestroyWithTag("Shadow");

		managerNPC.SendMessage("InitScript");
		managerEnemy.SendMessage("InitScript");
		fence.SendMessage("InitScript");
		ItemManager.m_pInstance.InitScript();
		// Refills the effect pools after the tag clear-out, dropping pooled entries that are gone
		// or still playing.
		EffectFactory.m_pInstance.InitScript();
		GameTimer.m_pInstance.InitScript();

		NPCManager.m_pInstance.CanDrag = true;
		// Cleared again here, after the managers' InitScript calls.
		EnemyManager.m_pInstance.m_bGameOver = false;

		// A level that brings a new helper shows its card and pauses play.
		NPC_TYPE kNewNPC = NPCActiveManager.m_pIns.CheckBeActivedNPC(GameRunningData.m_pIns.m_CurrentSelectLevel);
		if (kNewNPC != NPC_TYPE.NPC_NONE && NPCActiveManager.m_pIns.Trigger(kNewNPC))
		{
			// Play pauses only when a new helper exists for the level and Trigger returns true for
			// it.
			NPCActiveManager.m_pIns.PauseGame(true);
		}
	}

	public void Return()
	{
		GameRunningData.m_pIns.isGaming = false;
		fence.SetActiveRecursively(false);
		demoSceneRoot.SetActiveRecursively(false);
		mainPanle.SetActiveRecursively(false);
		statusBarUIRoot.SetActiveRecursively(true);
		shopUIRoot.SetActiveRecursively(true);
		// Sends Start by name, running the panel's Start again.
		panelUIController.SendMessage("Start");
		gameUIController.SendMessage("Invoke_TalentPanel");
		talentUIController.SendMessage("InitGame");
		musicController.SendMessage("InitScript");
		// Stops pooled effects and destroys single ones before the tag sweep.
		EffectFactory.m_pInstance.ResetState();

		DestroyWithTag("Enemy");
		DestroyWithTag("EnemyBullet");
		DestroyWithTag("NPC");
		DestroyWithTag("Item");
		DestroyWithTag("Effect");
		DestroyWithTag("Shadow");
	}

	private void DestroyWithTag(string tagName)
	{
		foreach (GameObject iter in GameObject.FindGameObjectsWithTag(tagName))
		{
			Destroy(iter);
		}
	}
}
