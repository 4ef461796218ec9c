/*
 * Switches the game between the survive scene and the menu screen that shows the status bar.
 * Restart starts a run only when at least one of the three equipped NPC slots holds an NPC. If
 * none does, it hands off to PanelUIController.SelectNPCJudge and stops. Otherwise it shows the
 * survive scene, destroys leftover tagged objects and then sends InitScript to the managers and
 * the fence. Return hides the scene again, re-inits the menu panels and clears the same tags, plus
 * Item. Awake stores the instance in usingIn so that other scripts, such as StatusTopBarControler,
 * can call Restart.
 */
using UnityEngine;

/// <summary>
/// Menu survive controller.
/// </summary>
public class MenuSurviveController : MonoBehaviour
{
	/// <summary>
	/// Holds the most recently awakened instance; StatusTopBarControler calls Restart through it.
	/// </summary>
	public static MenuSurviveController usingIn;
	
	public GameObject managerNPC;
	
	public GameObject managerEnemy;
	
	public GameObject surviveSceneRoot;
	
	public GameObject statusBarUIRoot;
	
	public GameObject surviveUIController;
	
	public GameObject talentUIController;	
	
	public GameObject fence;
	
	public GameObject mainPanle;
	
	public GameObject shopUIRoot;
	
	public GameObject panelUIController;
	
	public GameObject optionPanle;
	
	public GameObject musicController;
	
    void Awake()
	{	
		usingIn = this;
	}

	// Use this for initialization
	void Start () 
	{	
		// The option panel starts hidden; Restart shows it and Return hides it again.
		optionPanle.SetActiveRecursively(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
				
	}

	public void Restart()
	{
		// Only when slots 0, 1 and 2 are all NPC_NONE does the run not start, so m_EquipNPCs needs
		// at least three entries.
		if(GameRunningData.m_pIns.m_EquipNPCs[0].type == NPC_TYPE.NPC_NONE
           && GameRunningData.m_pIns.m_EquipNPCs[1].type == NPC_TYPE.NPC_NONE 
           && GameRunningData.m_pIns.m_EquipNPCs[2].type == NPC_TYPE.NPC_NONE)
		{
			PanelUIController.usingIn.SelectNPCJudge();
			return;
		}
		GameRunningData.m_pIns.isGaming = true;

		if(optionPanle != null)
		{
			optionPanle.SetActiveRecursively(true);
		}
		SurviveUIController.usingIn.pauseJudge = true;
		fence.SetActiveRecursively(true);
		shopUIRoot.SetActiveRecursively(false);
		statusBarUIRoot.SetActiveRecursively(false);
		surviveSceneRoot.SetActiveRecursively(true);
		mainPanle.SetActiveRecursively(true);
		surviveUIController.SendMessage("InitScript");
		
		// Leftovers from the previous run are cleared before the managers below are reinitialised;
		// items are not destroyed here, and ItemManager.InitScript runs instead.
		DestroyEnemy();
		DestroyNPC();
		DestroyEffect();
		DestroyEnemyBullet();
		DestroyShadow();
		
		managerNPC.SendMessage("InitScript");
		managerEnemy.SendMessage("InitScript");
		fence.SendMessage("InitScript");
		ItemManager.m_pInstance.InitScript();
		EffectFactory.m_pInstance.InitScript();
		
		NPCManager.m_pInstance.CanDrag = true;
		EnemyManager.m_pInstance.m_bGameOver = false;
		SurviveUIController.usingIn.pauseJudge = true;
	}
	
	/// <summary>
	/// Undoes Restart: it marks the game as not running, hides the scene objects and shows the
	/// status bar again.
	/// </summary>
	public void Return()
	{						      
		GameRunningData.m_pIns.isGaming = false;
		if(optionPanle != null)
		{
			optionPanle.SetActiveRecursively(false);
		}
		fence.SetActiveRecursively(false);  
		surviveSceneRoot.SetActiveRecursively(false); 
		statusBarUIRoot.SetActiveRecursively(true);
		mainPanle.SetActiveRecursively(false);
		// This calls the panel controller's Start method by name through SendMessage so that it
		// runs again.
		panelUIController.SendMessage("Start");
		surviveUIController.SendMessage("Invoke_TalentPanel");
		talentUIController.SendMessage("InitGame");
		musicController.SendMessage("InitScript");
		EffectFactory.m_pInstance.ResetState();

		DestroyEnemy();
		DestroyEnemyBullet();
		DestroyNPC();
		DestroyItem();
		DestroyEffect();
		DestroyShadow();
		panelUIController.SendMessage("StopSelectNPCJudgeAnim");
	}

	
	/// <summary>
	/// Destroys every active GameObject tagged "Enemy"; each Destroy helper below does the same for
	/// its own tag.
	/// </summary>
	private void DestroyEnemy()
	{					
		GameObject[] allEnemy = GameObject.FindGameObjectsWithTag("Enemy");
		foreach(GameObject iter in allEnemy)
		{
			Destroy(iter);
		}
	}

	private void DestroyEnemyBullet()
	{		
		GameObject[] allEnemyBullet = GameObject.FindGameObjectsWithTag("EnemyBullet");
		foreach(GameObject iter in allEnemyBullet)
		{
			Destroy(iter);
		}
	}

	private void DestroyNPC()
	{
		GameObject[] allNPC = GameObject.FindGameObjectsWithTag("NPC");
		foreach(GameObject iter in allNPC)
		{
			Destroy(iter);
		}
	}
	private void DestroyItem()
	{
		GameObject[] allItem = GameObject.FindGameObjectsWithTag("Item");
		foreach(GameObject iter in allItem)
		{
			Destroy(iter);
		}
	}

	private void DestroyEffect()
	{
		GameObject[] allEffect = GameObject.FindGameObjectsWithTag("Effect");
		foreach(GameObject iter in allEffect)
		{
			Destroy(iter);
		}
	}
	private void DestroyShadow()
	{
		GameObject[] allShadow = GameObject.FindGameObjectsWithTag("Shadow");
		foreach(GameObject iter in allShadow)
		{
			Destroy(iter);
		}
	}
	
}
