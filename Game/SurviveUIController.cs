/*
 * Runs the survival-mode HUD and its pause, option, buying and finish panels. InitScript resets
 * the wave, score, enemy counters and bag labels, opens the main panel, and three seconds later
 * logs the equipped NPCs to Flurry. PauseGame is the shared pause switch: it sets Time.timeScale
 * and the mask, and copies the flag into EnemyManager.m_bGamePause, which Update and the
 * application focus and pause callbacks read before reacting to Escape or a lost focus. pauseJudge
 * makes the pause and resume animations alternate, and m_IsFromFinishPanel tells Invoke_Resume
 * whether to go back to the finish screen or resume play.
 */
using UnityEngine;
using System.Collections.Generic;

public class SurviveUIController : MonoBehaviour 
{
	//////////////////////////////////////////////////////////////////////////
	//	PUBlic  Member
	//////////////////////////////////////////////////////////////////////////
	public EasyMotion2D.BitmapFontTextRenderer GemText;
	/// <summary>
	/// AddGem moves this element left by 25 units for each digit of the gem total.
	/// </summary>
	public EasyMotion2D.GUIElement GemElement;
	public Transform GemAnimTransform;
	/// <summary>
	/// Live HUD labels that ChangeWaveNum and AddScore update; the SpriteText labels below are
	/// filled only on the finish screen.
	/// </summary>
	public EasyMotion2D.BitmapFontTextRenderer ScreenWaveText;
	public EasyMotion2D.BitmapFontTextRenderer ScreenScoreText;
	public UIPanelManager m_pUIPanelManager;
	/// <summary>
	/// PauseGame shows this while paused and hides it on resume.
	/// </summary>
	public GameObject m_Mask;

	/// <summary>
	/// Labels for bags 0 to 2; ChangeItemBagNum leaves a label blank when its count is zero.
	/// </summary>
	public EasyMotion2D.BitmapFontTextRenderer ItemBag1Num;
	public EasyMotion2D.BitmapFontTextRenderer ItemBag2Num;
	public EasyMotion2D.BitmapFontTextRenderer ItemBag3Num;

	public SpriteText WaveText;
	public SpriteText ScoreText;
	public SpriteText HighScoreText;
	public SpriteText BossText;
	public SpriteText MonsterText;
	
	/// <summary>
	/// InitScript resets this to 0, and each positive multiple of 10 passed to ChangeWaveNum awards
	/// a gem.
	/// </summary>
	public int CurrentWaveNum;
	public int CurrentScore;

	/// <summary>
	/// Optional; when present, Invoke_Option sets their states from the stored music and sound
	/// flags.
	/// </summary>
	public UIStateToggleBtn m_MusicBtn;
	public UIStateToggleBtn m_SoundBtn;

	
	//////////////////////////////////////////////////////////////////////////
	//	Private Member
	//////////////////////////////////////////////////////////////////////////
	bool m_IsFromFinishPanel;
	/// <summary>
	/// Start caches its SpriteAnimation in optionAnim, which plays the normal, pause and resume
	/// clips.
	/// </summary>
	public GameObject optionBtnAnim ;
	private EasyMotion2D.SpriteAnimation optionAnim;
	

	/// <summary>
	/// Holds the instance whose Awake ran most recently.
	/// </summary>
	public static SurviveUIController usingIn;

	//dead zombie
	public GameObject optionFailed;
	//quit
	public GameObject gameQuit;
	//refernce to enemyManager's position1
	public GameObject enemyManager;
	//reference to the status bar
	public GameObject statusBar;
	//refenrece to buying game objects
	public GameObject buyingPanel;
	public GameObject buyingPanelSuccess;
	public GameObject buyingPanelFailed;
	public GameObject buyingPanelTimeOut;
	/// <summary>
	/// True while the option button is in its normal state; Invoke_OptionAnim clears it, and
	/// Invoke_ResumeAnim or Invoke_Resume set it again, so repeated pause requests do nothing until
	/// a resume.
	/// </summary>
	public bool pauseJudge = true ;

	
	//////////////////////////////////////////////////////////////////////////
	//	Interface
	//////////////////////////////////////////////////////////////////////////
	void Awake()
	{
		usingIn = this;
	}
	
	/// <summary>
	/// Precondition: EnemyManager, GameRunningData, NPCManager and ItemManager instances must
	/// exist, because this method and the calls below write to them.
	/// </summary>
	public void InitScript()
	{
		CurrentWaveNum = 0;
		CurrentScore = 0;
		gameQuit.SetActiveRecursively(false);
		
		buyingPanel.SetActiveRecursively(false);
		buyingPanelFailed.SetActiveRecursively(false);
		buyingPanelTimeOut.SetActiveRecursively(false);
		buyingPanelSuccess.SetActiveRecursively(false);
		
		//Init singleton data
		EnemyManager.m_pInstance.m_BossNumber = 0;
		EnemyManager.m_pInstance.m_MonsterNumber = 0;
		GameRunningData.m_pIns.m_SurviveScore = 0;
		GameRunningData.m_pIns.ChangeSound(GameRunningData.m_pIns.m_bSoundOn);
		
		// With everything at 0, these calls only refresh the labels: wave 0 skips the gem award,
		// AddScore(0) leaves the score at 0, and AddGem(0) lays out the current gem total again.
		ChangeWaveNum(CurrentWaveNum);
		AddScore(CurrentScore);
		AddGem(0);
		for(int i=0; i<3; ++i)
		{
            ChangeItemBagNum(i, 0);
		}
		// Sets timeScale to 1 and hides the mask directly, without changing EnemyManager's pause
		// flag.
		Invoke_MainPanelInitGame();
		//dead zombie
		optionFailed.SetActiveRecursively(false);
		//prevent npc's shooting after it is dead
		NPCManager.m_pInstance.CanDrag = false;


		Invoke_NormalAnim() ;
		// Invoke counts scaled time, so if the game is paused before three seconds pass, the log
		// waits until play resumes.
		Invoke("FlurryCheckNPCInfo" , 3);

	}


	//just for surviving mode
	void FlurryCheckNPCInfo()
	{

		// Builds npcNameN and npcLevelN pairs, where N is the equip slot index, from each equipped
		// NPC's type and its level field in GameRunningData.
		Dictionary<string,string> dic = new  Dictionary<string,string>();

		// Example: a Dog at level 3 in slot 0 and a Bird at level 1 in slot 1 give npcName0=Dog,
		// npcLevel0=3, npcName1=Bird and npcLevel1=1.
		for(int i = 0 ;i < GameRunningData.m_pIns.m_EquipNPCs.Length ;i++ )
		{
			string level = null;
			string npcName = null ;
			switch(GameRunningData.m_pIns.m_EquipNPCs[i].type)
			{
			case  NPC_TYPE.NPC_DOG :
				level = GameRunningData.m_pIns.levelDog.ToString();
				npcName = "Dog";
				break;
			case  NPC_TYPE.NPC_BIRD :
				level = GameRunningData.m_pIns.levelBird.ToString();
				npcName = "Bird";
				break;
			case  NPC_TYPE.NPC_HEDGEHOG :
				level = GameRunningData.m_pIns.levelHedgehog.ToString();
				npcName = "Hedgehog";
				break;
			case  NPC_TYPE.NPC_TURULE :
				level = GameRunningData.m_pIns.levelTurtle.ToString();
				npcName = "Turtle";
				break;
			case  NPC_TYPE.NPC_WOLF :
				level = GameRunningData.m_pIns.levelWolf.ToString();
				npcName = "Wolf";
				break;
			case  NPC_TYPE.NPC_RHINO :
				level = GameRunningData.m_pIns.levelRhino.ToString();
				npcName = "Rhino";
				break;
			case  NPC_TYPE.NPC_COW :
				level = GameRunningData.m_pIns.levelCow.ToString();
				npcName = "Cow";
				break;
			case  NPC_TYPE.NPC_LION :
				level = GameRunningData.m_pIns.levelLion.ToString();
				npcName = "Lion";
				break;
			case  NPC_TYPE.NPC_BEAR :
				level = GameRunningData.m_pIns.levelBear.ToString();
				npcName = "Bear";
				break;
			case  NPC_TYPE.NPC_SKUNK :
				level = GameRunningData.m_pIns.levelSkunk.ToString();
				npcName = "Skunk";
				break;
			case  NPC_TYPE.NPC_Elephant :
				level = GameRunningData.m_pIns.levelElephant.ToString();
				npcName = "Elephant";
				break;
				
			// An unlisted type leaves npcName null, so the check below skips that slot and its
			// index is left out of the keys.
			default :
				npcName = null;
				break;
			}
			if( npcName != null && level != null)
			{
				// The keys include the slot index, so Add never meets a duplicate key.
				string nameKey = "npcName"+i;
				string levelKey = "npcLevel"+i;
				dic.Add(nameKey , npcName);
				dic.Add(levelKey , level);
			}
		}
		FlurryAndroid.logEvent("SurviveStart" , dic);
	}

	void Start()
	{
		// Precondition: optionBtnAnim carries a SpriteAnimation, which every option-button
		// animation method uses.
		optionAnim = optionBtnAnim.GetComponent<EasyMotion2D.SpriteAnimation>();
		MusicController.m_pIns.PlayOriginalMusic();
		gameQuit.SetActiveRecursively(false);
	}
	
	void Update()
	{
		// Escape is ignored during the teaching stop and in level 1, and also during help, game
		// over or pause while the enemy manager object is active.
		if(GameRunningData.m_pIns.m_bTeachStopGame)
			return;
		
		if(GameRunningData.m_pIns.m_CurrentSelectLevel==1)
		{
			return;
		}
		// The EnemyManager flags are checked only while its object is active; otherwise Escape is
		// handled whatever they hold.
		if(enemyManager.active)
		{

			if(EnemyManager.m_pInstance.m_bHelpState)
				return;
			if(EnemyManager.m_pInstance.m_bGameOver)
				return;
			if (EnemyManager.m_pInstance.m_bGamePause) return ;
		}

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// The comment lines do not affect pairing, so the else belongs to this if: during play
			// Escape starts the pause animation, and outside play it pauses and shows the quit
			// dialog.
			if(GameRunningData.m_pIns.isGaming)
				//openOption
				Invoke_OptionAnim();
				//openquit
			else
			{
				PauseGame(true);
				gameQuit.SetActiveRecursively(true);
			}
		}
	}
	//quit
	public void Invoke_ButtonQuit()
	{
		//end the flurry section
		FlurryAndroid.onEndSession();
		Application.Quit();
	}

	public void Invoke_ButtonQuitCancel()
	{
		// Undoes the pause that Escape set when it opened the quit dialog outside play.
		PauseGame(false);
		gameQuit.SetActiveRecursively(false);

	}
	
	void Invoke_MainPanelInitGame()
	{
		OpenPanel("MainPanel");
		Time.timeScale = 1;
		m_Mask.active = false;
	}
	
	void Invoke_MainPanel()
	{
		// Both super bomb confirm outcomes come back here, returning to the main panel and
		// unpausing.
		OpenPanel("MainPanel");
		PauseGame(false);
	}

	void Invoke_TalentPanel()
	{
		OpenPanel("TalentUIPanel");
		PauseGame(false);
	}

	private void OnApplicationFocus(bool focus)
	{
		// Losing focus starts the pause animation unless the teaching stop, a visible status bar,
		// or EnemyManager's help, game-over or pause flags block it; regaining focus does nothing.
		if(true == GameRunningData.m_pIns.m_bTeachStopGame)
			return;
		
		if(statusBar.active)
			return;
		
		// Skips the EnemyManager checks when no instance exists yet.
		if(EnemyManager.m_pInstance!=null)
		{
			if(EnemyManager.m_pInstance.m_bHelpState)
				return;
			if(EnemyManager.m_pInstance.m_bGameOver)
				return;
			if (EnemyManager.m_pInstance.m_bGamePause) return ;
		}
		
		if(!focus)
		{
			Invoke_OptionAnim();
		}
	}
	
	private void OnApplicationPause(bool pause)
	{
		// Same guards as OnApplicationFocus. Going to the background starts the pause animation;
		// if both callbacks fire, pauseJudge keeps the second one from replaying it.
		if(true == GameRunningData.m_pIns.m_bTeachStopGame)
			return;
		
		if(statusBar.active)
			return;
		
		if(EnemyManager.m_pInstance!=null)
		{
			if(EnemyManager.m_pInstance.m_bHelpState)
				return;
			if(EnemyManager.m_pInstance.m_bGameOver)
				return;
			if (EnemyManager.m_pInstance.m_bGamePause) return ;
		}
		
		if(pause)
		{
			Invoke_OptionAnim();
		}
	}
	
	public void ChangeItemBagNum(int BagIndex, int Num)
	{
		// Indices outside 0 to 2 are ignored, and zero shows an empty label instead of 0; for
		// example, (1, 3) sets the second bag's text to 3.
		if(BagIndex==0)
		{
			if(Num==0)
			{
				ItemBag1Num.text = string.Empty;	

					
			}
			else
			{
				ItemBag1Num.text = Num.ToString();	

			}
			
		}
		else if(BagIndex==1)
		{
			if(Num==0)
			{
				ItemBag2Num.text = string.Empty;

			}
			else
			{
				ItemBag2Num.text = Num.ToString();	

			}
		}
		else if(BagIndex==2)
		{
			if(Num==0)
			{
				ItemBag3Num.text = string.Empty;

			}
			else
			{
				ItemBag3Num.text = Num.ToString();	

			}
		}
	}

	// action to pause when zombie is died  
	public void Invoke_OptionAnim()
	{
		// Acts once per pause: it blocks NPC dragging and plays PauseGameZombie, and later calls
		// do nothing until pauseJudge is true again. It does not stop time itself.
		if (pauseJudge )
		{
			if (NPCManager.m_pInstance != null) {
				NPCManager.m_pInstance.CanDrag = false ;
			}
			optionAnim.StopAll();
			optionAnim.Play("PauseGameZombie");
			pauseJudge = false ;
		}

	}

	public void Invoke_ResumeAnim()
	{
		// Acts only after Invoke_OptionAnim; it restores dragging and time, plays the resume clip,
		// and returns to the main panel unpaused.
		if(pauseJudge == false)
		{
			if(NPCManager.m_pInstance != null)
				NPCManager.m_pInstance.CanDrag = true ;
			Time.timeScale = 1;
			optionAnim.StopAll();
			optionAnim.Play("ResumeGameZombie");
			pauseJudge = true;
			OpenPanel("MainPanel");
			PauseGame(false);
		}
	}
	
	public void Invoke_MakeSureMaxBombPanel()
	{
		// Pauses while the super bomb confirmation is shown.
		OpenPanel("MakeSureSuperBomb");
		PauseGame(true);
	}
	
	public void Invoke_MakeSureMaxBombOk()
	{
		Invoke_MainPanel();	
		// Looks up the scene object named ItemSuperBomb on each confirm; the state is set before
		// TriggerItemMaxBomb runs, so that call sees State_Trigger.
		ItemSuperBomb tempSuperBomb = GameObject.Find("ItemSuperBomb").GetComponent<ItemSuperBomb>();
		tempSuperBomb.stateMaxBomb = ItemSuperBomb_State.State_Trigger;

		tempSuperBomb.TriggerItemMaxBomb();
		// Deducts the cost through a negative AddGem, which also refreshes the gem counter.
		AddGem(-Common.superBombCostGem);
	}
	
	public void Invoke_MakeSureMaxBombCancel()
	{
		Invoke_MainPanel();	
	}
	
	//////////////////////////////////////////////////////////////////////////
	//	Buying Panel
	public void Invoke_BuyingPanel()
	{
		// Each buying method shows at most one of the four panels and hides the rest;
		// Invoke_BuyingPanelOk hides all four. None of them pauses.
		buyingPanel.SetActiveRecursively(true);
		buyingPanelFailed.SetActiveRecursively(false);
		buyingPanelSuccess.SetActiveRecursively(false);
		buyingPanelTimeOut.SetActiveRecursively(false);
	}
	
	public void Invoke_BuyingPanelSuccess()
	{
		buyingPanel.SetActiveRecursively(false);
		buyingPanelFailed.SetActiveRecursively(false);
		buyingPanelSuccess.SetActiveRecursively(true);
		buyingPanelTimeOut.SetActiveRecursively(false);
		
	}
	public void Invoke_BuyingPanelFailed()
	{
		buyingPanel.SetActiveRecursively(false);
		buyingPanelFailed.SetActiveRecursively(true);
		buyingPanelSuccess.SetActiveRecursively(false);
		buyingPanelTimeOut.SetActiveRecursively(false);
		
	}
	
	public void Invoke_BuyingPanelTimeOut()
	{
		buyingPanel.SetActiveRecursively(false);
		buyingPanelFailed.SetActiveRecursively(false);
		buyingPanelSuccess.SetActiveRecursively(false);
		buyingPanelTimeOut.SetActiveRecursively(true);
	}
	
	
	public void Invoke_BuyingPanelOk()
	{
		buyingPanel.SetActiveRecursively(false);
		buyingPanelFailed.SetActiveRecursively(false);
		buyingPanelSuccess.SetActiveRecursively(false);
		buyingPanelTimeOut.SetActiveRecursively(false);
	}

	//////////////////////////////////////////////////////////////////////////
	//	Option Panel
	public void Invoke_Option()
	{
		// Does nothing after game over or during the teaching stop; otherwise it sets both toggles
		// from the stored flags, opens OptionPanel and pauses.
		if(EnemyManager.m_pInstance.m_bGameOver)
			return;
		if(GameRunningData.m_pIns.m_bTeachStopGame)
			return;
		
		if(m_MusicBtn != null)
		{
			// Example: m_bMusicOn true gives (int)MusicState.on as the toggle state.
			int state = GameRunningData.m_pIns.m_bMusicOn==true ? (int)MusicState.on : (int)MusicState.off;
			m_MusicBtn.SetToggleState( state );
		}
		
		if(m_SoundBtn != null)
		{
			int state = GameRunningData.m_pIns.m_bSoundOn==true ? (int)MusicState.on : (int)MusicState.off;
			m_SoundBtn.SetToggleState( state );
		}
		
		OpenPanel("OptionPanel");
		PauseGame(true);
	}
	
	public void Invoke_OptionZombie()
	{
		// Same as Invoke_Option but without calling PauseGame; Invoke_PauseGameZombie is the
		// separate pause entry.
		if(EnemyManager.m_pInstance.m_bGameOver)
			return;
		if(GameRunningData.m_pIns.m_bTeachStopGame)
			return;
		
		if(m_MusicBtn != null)
		{
			int state = GameRunningData.m_pIns.m_bMusicOn==true ? (int)MusicState.on : (int)MusicState.off;
			m_MusicBtn.SetToggleState( state );
		}
		
		if(m_SoundBtn != null)
		{
			int state = GameRunningData.m_pIns.m_bSoundOn==true ? (int)MusicState.on : (int)MusicState.off;
			m_SoundBtn.SetToggleState( state );
		}
		
		OpenPanel("OptionPanel");
	}
	
	public void Invoke_PauseGameZombie()
	{
		PauseGame(true);
	}
	
	
	public void Invoke_Resume()
	{
		// Resets pauseJudge first so the option button can pause again.
		pauseJudge = true ;
		
		// A confirmation opened from the finish screen returns there and stays paused; otherwise
		// play resumes, the normal button clip plays again and dragging is re-enabled.
		if(m_IsFromFinishPanel)
		{
			m_IsFromFinishPanel = false;
			OpenPanel("FinishPanel");
		}
		else
		{
			OpenPanel("MainPanel");
			PauseGame(false);
			// resume the anim of the option button
			Invoke_NormalAnim();
			NPCManager.m_pInstance.CanDrag = true ;
		}
	}
	// abondon the image , we will resume the button anim with code
	public void Invoke_NormalAnim()
	{
		// Stops any running clip before playing NormalGameZombie.
		optionAnim.StopAll();
		optionAnim.Play("NormalGameZombie");
	}
	
	public void Invoke_Replay()
	{
		// Restart runs first; clearing the flag then makes Invoke_Resume unpause even when the
		// replay came from the finish screen.
		MenuSurviveController.usingIn.Restart();
		m_IsFromFinishPanel = false;
		Invoke_Resume();
	}
	
	public void Invoke_Menu()
	{
		// if you give up if when the zombie is dead 
		optionFailed.SetActiveRecursively(false);
		// Hides the failed overlay before handing control to MenuSurviveController.Return.
		MenuSurviveController.usingIn.Return();
	}
	
	public void Invoke_Music()
	{
		// Flips the stored music flag, and ChangeMusic applies the new value.
		bool on = !GameRunningData.m_pIns.m_bMusicOn;
		GameRunningData.m_pIns.ChangeMusic(on);
	}
	
	public void Invoke_Sound()
	{
		bool on = !GameRunningData.m_pIns.m_bSoundOn;
		GameRunningData.m_pIns.ChangeSound(on);
	}
	
	public void Invoke_Makesure()
	{
		// The four confirm openers differ only in the panel name and in m_IsFromFinishPanel, which
		// Invoke_Resume reads to decide where cancel returns.
		m_IsFromFinishPanel = false;
		OpenPanel("MakesureReturnPanel");
	}
	
	public void Invoke_MakesureRestart()
	{
		m_IsFromFinishPanel = false;
		OpenPanel("MakesureRestartPanel");
	}
	
	public void Invoke_MakesureFromFinish()
	{
		m_IsFromFinishPanel = true;
		OpenPanel("MakesureReturnPanel");
	}
	
	public void Invoke_MakesureRestartFromFinish()
	{
		m_IsFromFinishPanel = true;
		OpenPanel("MakesureRestartPanel");
	}
	
	public void PauseGame(bool bPause)
	{
		// on or off mask&time 
		if(bPause)
		{
			// Every pause also saves the profile through ProfileManager.
			Time.timeScale = 0;
			m_Mask.active = true;
			ProfileManager.GetSingleton().SaveProfile();
		}
		else
		{
			Time.timeScale = 1;
			m_Mask.active = false;
		}
		// Update and the focus callbacks read this mirrored flag to ignore Escape and focus loss
		// while paused.
		if(EnemyManager.m_pInstance!=null)
			EnemyManager.m_pInstance.m_bGamePause = bPause;
	}
	
	public void OpenPanel(string panelName)
	{
		// Every panel switch in this class goes through BringIn by name, so the names must match
		// panels the manager knows.
		m_pUIPanelManager.BringIn(panelName);
	}
	
	public void ChangeWaveNum(int WaveNum)
	{
		// Sets the wave rather than adding to it. Each positive multiple of 10 takes one gem from
		// the item pool at the origin: wave 20 awards one, while waves 0 and 25 do not.
		CurrentWaveNum = WaveNum;
		ScreenWaveText.text = CurrentWaveNum.ToString();
		if(CurrentWaveNum>0 && CurrentWaveNum%10==0)
		{
			//award gem
			GameObject gem = ItemManager.m_pInstance.GetItemFromPool(ITEM_TYPE.Item_Gem, Vector3.zero);
			// If the pool returns null, there is no gem and no sound.
			if(gem!=null)
			{
				// Passes 1 to the gem's SetNum handler through SendMessage.
				gem.SendMessage("SetNum", 1);
				SoundController.m_pIns.PlaySoundByName("YX006");
			}
		}
	}
	
	public void AddScore(int ScoreNum)
	{
		// Adds to the score; a negative value lowers it.
		CurrentScore += ScoreNum;
		ScreenScoreText.text = CurrentScore.ToString();
	}
	
	public void AddGem(int GemNum)
	{
		// Changes the shared global gem total, then lays out the counter again.
		GameRunningData.m_pIns.m_GlobleGem += GemNum;

		int iScreenPos = 25;
		int iTextPos = 56;
		string gemString = GameRunningData.m_pIns.m_GlobleGem.ToString();
		GemElement.updateMode =  EasyMotion2D.SpriteRendererUpdateMode.OnAlways;
		Vector2 tempPos = GemElement.position;
		// Each digit shifts the counter 25 units left: a total of 7 puts the element at x=0 and
		// the animation at 31, and 120 puts them at -50 and -19.
		tempPos.x = iScreenPos - gemString.Length*25;
		GemElement.position = tempPos;
		Vector3 temPosWorld = GemAnimTransform.position;
		temPosWorld.x = iTextPos - gemString.Length*25;
		GemAnimTransform.position = temPosWorld;
		GemText.text = gemString;
		// The update mode stays OnAlways until ResetUpdateMode restores OnDemand one second later;
		// Invoke counts scaled time, so while paused this waits.
		Invoke("ResetUpdateMode", 1);
		// After every gem change, the random item object, if there is one, gets an UpdateState
		// message.
		if(ItemManager.m_pInstance.m_RandomItemObject != null)
		{
			ItemManager.m_pInstance.m_RandomItemObject.SendMessage("UpdateState");
		}
	}
	
	public void ResetUpdateMode()
	{
		GemElement.updateMode =  EasyMotion2D.SpriteRendererUpdateMode.OnDemand;
	}
	
	public void msg_FnishGame(bool finish)
	{
		// Finish order: pause, fill the finish labels, save, show FinishPanel, enable the failed
		// overlay, block dragging, then log SurviveComplete with the wave and score.
		PauseGame(true);
		ComputeScore();
		// PauseGame saved before the score was known; the high score is saved now.
		ProfileManager.GetSingleton().SaveProfile();
		OpenPanel("FinishPanel");
		//init dead zombie of optionPanel , so that you can click the mouse
		optionFailed.SetActiveRecursively(true);
		//prevent npc's shooting after it is dead
		NPCManager.m_pInstance.CanDrag = false ;

		// flurry  statistic
		Dictionary<string,string> dic = new  Dictionary<string,string>();
		dic.Add("wave" , CurrentWaveNum.ToString ());
		dic.Add("score" , CurrentScore.ToString ());
		FlurryAndroid.logEvent("SurviveComplete" , dic );
	}
	
	private void ComputeScore()
	{
		// Joining with string.Empty turns each number into text.
		BossText.Text = string.Empty + EnemyManager.m_pInstance.m_BossNumber;
		MonsterText.Text = string.Empty + EnemyManager.m_pInstance.m_MonsterNumber;
		WaveText.Text = string.Empty + CurrentWaveNum;
		ScoreText.Text = string.Empty + CurrentScore;
		HighScoreText.Text = string.Empty + HighScoreSurvive();
		
		// Stores this run's score in shared data for other readers.
		GameRunningData.m_pIns.m_SurviveScore = CurrentScore;
	}
	
	private int HighScoreSurvive()
	{
		// Returns the larger of the current score and the stored best, and writes it back: a
		// current 150 against a stored 120 stores and shows 150, while 90 keeps 120.
		int score;
		
		if(CurrentScore > GameRunningData.m_pIns.highScoreSurvive)
			score = CurrentScore;
		else
			score = GameRunningData.m_pIns.highScoreSurvive;
		
		GameRunningData.m_pIns.highScoreSurvive = score;
		
		return score;
	}
}
