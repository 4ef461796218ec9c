/*
 * Runs the in-level UI: gold and gem counters, the pause, option and help panels, the win and fail
 * screens with star scoring, the purchase popups and a snapping item strip. Most shared state
 * lives in the GameRunningData.m_pIns singleton. This controller reads the selected level and
 * chapter from it and writes money, gems and level states back, saving through ProfileManager.
 * PauseGame freezes scaled time, shows the mask and mirrors the pause into EnemyManager, whose
 * flags gate most pause and resume paths here. InitScript resets per-level counters before play.
 * msg_FnishGame ends a level and, on a win, schedules PlayWinAnim, which scores the run, unlocks
 * the next level and pays the star bonus.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyMotion2D;

public class GameUIController : MonoBehaviour	
{
   public BitmapFontTextRenderer	GoldText;
   public BitmapFontTextRenderer    GemText;
 
    public  UIPanelManager     m_pUIPanelManager;
    public GameObject m_Mask;	

    public GameObject successPanel;
    public SpriteText WinGoldText;
    public SpriteText FailGoldText;
    public SpriteText WinGemText;
    public SpriteText FailGemText;
    public SpriteText WinHitRateText;
    public SpriteText FailHitRateText;
    public SpriteText HPRateText;
    public SpriteText LastTimeText;
    public SpriteText LevelText;
    public GameObject[] WinStars;
    public GameObject timeCounter;
    public int CurrentLevelGoldNum;
    public int CurrentLevelGemNum;
    /// <summary>
    /// True while the pause button shows its normal state. Invoke_OptionAnim clears it when
    /// pausing, and Invoke_ResumeAnim and Invoke_Resume set it again.
    /// </summary>
    public bool pauseJudge = true;
    /// <summary>
    /// Set once a level has ended, by the fail branch of msg_FnishGame or by PlayWinAnim. From then
    /// on, Update rewrites the result labels every frame.
    /// </summary>
    bool m_bFnishNeedAddMoneyAndGen;
	
    /// <summary>
    /// Index into m_Items that the item drag strip eases toward; ProcessItemPanelMove picks it on
    /// mouse release.
    /// </summary>
    public int      m_CurrentTargetItem;

    public UIStateToggleBtn m_MusicBtn;
    public UIStateToggleBtn m_SoundBtn;
    public GameObject m_LastSuccessPanel;
    public GameObject optionBtnAnim;			//暂停动画
	 SpriteAnimation	optionAnim;	
    /// <summary>
    /// Static handle to the instance, assigned in Awake.
    /// </summary>
    public static GameUIController usingIn;
    public GameObject optionFinish;
    public GameObject optionFailed;
    public GameObject optionFailedLevel1;
    public GameObject[] pauseOptionTeachLevel1;
    bool m_bItemPanelMoving;
    bool m_bNeedCheckItemMove;
    /// <summary>
    /// Multiplied by 0.015 in ProcessItemPanelMove, so each frame the strip covers 7.5% of its
    /// remaining offset.
    /// </summary>
    float m_MapAutoTransSpeed = 5;
    public GameObject m_pItemDragPanel;
    public GameObject[] m_Items;
    public GameObject[] m_Item_Objects;
    public GameObject m_HelpPanelBackButton;
    public bool finishJudge;
	/// <summary>
	/// Star count from 1 to 3, set by PlayWinAnim and read by Update to pick the bonus text.
	/// </summary>
	int Result;
    public GameObject teachManager;
    public GameObject mask;
    public GameObject statusBar;
    public GameObject buyingPanel;
    public GameObject buyingPanelSuccess;
    public GameObject buyingPanelFailed;
    public GameObject buyingPanelTimeOut;
    /// <summary>
    /// Resets per-level counters and labels and hides the result and purchase panels before a level
    /// starts.
    /// </summary>
    public void InitScript()
    {
        finishJudge = false;
        pauseJudge = true;
        successPanel.SetActiveRecursively(false);
        buyingPanel.SetActiveRecursively(false);
        buyingPanelFailed.SetActiveRecursively(false);
        buyingPanelTimeOut.SetActiveRecursively(false);
        buyingPanelSuccess.SetActiveRecursively(false);
        CurrentLevelGoldNum = 0;
        CurrentLevelGemNum = 0;
        m_CurrentTargetItem = 0;
        WinHitRateText.Text = "0";
        FailHitRateText.Text = "0";
        HPRateText.Text = "0";
        LastTimeText.Text = "03:00";
        WinGoldText.Text = "0";
        FailGoldText.Text = "0";
        WinGemText.Text = "0";
        FailGemText.Text = "0";
        GameRunningData.m_pIns.m_CurrentMissingShoot = false;
        m_HelpPanelBackButton.active = false;
        gameQuit.SetActiveRecursively(false);
        unlockSurviveModePanel.SetActiveRecursively(false);
        UpdateLevetText();
        // Adding zero changes no totals; it only refreshes the gold and gem labels from the global
        // values.
        AddGold(0);
        AddGem(0);
		Invoke_NormalAnim();
        normalPauseJudge = true;
        // Invoke looks the method up by name, so the string must match FlurryCheckNPCInfo exactly.
        Invoke("FlurryCheckNPCInfo", 3);

    }
    /// <summary>
    /// Converts the global level number into a number within the chapter, assuming 16 levels per
    /// chapter. Example: chapter 3, level 35 gives offset 2*16=32, so the result is "3-3", or "3 -
    /// 3" when hasBlank is true.
    /// </summary>
    public string GetChapterAndLevelString(bool hasBlank)
    {
        // Chapters 0 and 1 both give offset 0, so their level numbers pass through unchanged.
        int CurrentChapter = (GameRunningData.m_pIns.m_CurrentSelectChapter > 1) ? (GameRunningData.m_pIns.m_CurrentSelectChapter - 1) : 0;
        int CurrentLevel = GameRunningData.m_pIns.m_CurrentSelectLevel - CurrentChapter * 16;
        if (hasBlank)
        {
            return GameRunningData.m_pIns.m_CurrentSelectChapter.ToString() + " - " + CurrentLevel.ToString();
        }
        else
        {
            return GameRunningData.m_pIns.m_CurrentSelectChapter.ToString() + "-" + CurrentLevel.ToString();
        }
        
    }
    /// <summary>
    /// Sends a "LevelStart" analytics event holding the level string plus, for each equipped NPC
    /// slot, its type name and upgrade level under keys suffixed with the slot index, such as
    /// npcName0 and npcLevel0.
    /// </summary>
    private void FlurryCheckNPCInfo()
    {
        string levelNPC = null;
        string typeNPC = null;
        Dictionary<string, string> articleParams = new Dictionary<string, string>();
        string levelString = GetChapterAndLevelString(false);
        articleParams.Add("gameLevel", levelString);
        int i;
        for (i = 0; i < GameRunningData.m_pIns.m_EquipNPCs.Length; i++)
        {
        switch(GameRunningData.m_pIns.m_EquipNPCs[i].type)	
		{
			case NPC_TYPE.NPC_DOG:
                levelNPC = GameRunningData.m_pIns.levelDog.ToString();
                typeNPC = "Dog";
                break;
            case NPC_TYPE.NPC_BIRD:
                levelNPC = GameRunningData.m_pIns.levelBird.ToString();
                typeNPC = "Bird";
                break;
            case NPC_TYPE.NPC_HEDGEHOG:
                levelNPC = GameRunningData.m_pIns.levelHedgehog.ToString();
                typeNPC = "Hedgehog";
                break;
            case NPC_TYPE.NPC_TURULE:
                levelNPC = GameRunningData.m_pIns.levelTurtle.ToString();
                typeNPC = "Turtle";
                break;
            case NPC_TYPE.NPC_WOLF:
                levelNPC = GameRunningData.m_pIns.levelWolf.ToString();
                typeNPC = "Wolf";
                break;
            case NPC_TYPE.NPC_RHINO:
                levelNPC = GameRunningData.m_pIns.levelRhino.ToString();
                typeNPC = "Rhino";
                break;
            case NPC_TYPE.NPC_COW:
                levelNPC = GameRunningData.m_pIns.levelCow.ToString();
                typeNPC = "Cow";
                break;
            case NPC_TYPE.NPC_LION:
                levelNPC = GameRunningData.m_pIns.levelLion.ToString();
                typeNPC = "Lion";
                break;
            case NPC_TYPE.NPC_BEAR:
                levelNPC = GameRunningData.m_pIns.levelBear.ToString();
                typeNPC = "Bear";
                break;
            case NPC_TYPE.NPC_SKUNK:
                levelNPC = GameRunningData.m_pIns.levelSkunk.ToString();
                typeNPC = "Skunk";
                break;
            case NPC_TYPE.NPC_Elephant:
                levelNPC = GameRunningData.m_pIns.levelElephant.ToString();
                typeNPC = "Elephant";
                break;
		    // An unlisted type sets typeNPC to null, so the check below skips that slot and leaves
		    // a gap in the numbered keys.
		    default:
                typeNPC = null;
                break;
		}
        
        if (typeNPC != null && levelNPC != null)
        {
            articleParams.Add("npcName" + i, typeNPC);
            articleParams.Add("npcLevel" + i, levelNPC);
        }
        
        }
        
        FlurryAndroid.logEvent("LevelStart", articleParams);
    }

	
    void Awake()
    {
        usingIn = this;
    }

	/// <summary>
	/// optionAnim is cached here, and Invoke_NormalAnim, Invoke_OptionAnim and Invoke_ResumeAnim
	/// all use it, so those methods need Start to have run first.
	/// </summary>
	void Start () 
    {
		optionAnim = optionBtnAnim.GetComponent<SpriteAnimation>();
        MusicController.m_pIns.PlayOriginalMusic();
        normalPauseJudge = true;
        finishJudge = false;
        gameQuit.SetActiveRecursively(false);
        unlockSurviveModePanel.SetActiveRecursively(false);
	}

    /// <summary>
    /// Keeps the selected level within 1..64 together with Invoke_LevelMinus.
    /// </summary>
    public void Invoke_LevelPlus()
    {
        if (GameRunningData.m_pIns.m_CurrentSelectLevel < 64)
        {
            GameRunningData.m_pIns.m_CurrentSelectLevel += 1;
        }
    }

    public void Invoke_LevelMinus()
    {
        if (GameRunningData.m_pIns.m_CurrentSelectLevel > 1)
        {
            GameRunningData.m_pIns.m_CurrentSelectLevel -= 1;
        }
    }

    /// <summary>
    /// Unpauses by setting timeScale and the mask directly. Unlike PauseGame(false), it leaves
    /// EnemyManager.m_bGamePause untouched.
    /// </summary>
    void Invoke_MainPanelInitGame()
    {
        OpenPanel("MainPanel");
        Time.timeScale = 1;
        m_Mask.active = false;
    }

    void Invoke_MainPanel()
    {
        OpenPanel("MainPanel");
       
        PauseGame(false);
    }

    void Invoke_TalentPanel()
    {
        OpenPanel("TalentUIPanel");
        PauseGame(false);
    }

    /// <summary>
    /// Losing focus triggers the same pause entry as the pause button, unless one of the gates
    /// below applies. These gates match OnApplicationPause and Update.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        if(GameRunningData.m_pIns.m_bTeachStopGame)
            return;
        // On level 1, auto-pause only happens once optionPanelTeach is active.
        if (GameRunningData.m_pIns.m_CurrentSelectLevel == 1)
        {
            if (!optionPanelTeach.active)
            {
                return;
            }
        }
        if (statusBar.active)
        { 
            return;
        }
        if (EnemyManager.m_pInstance != null )
        {
            if (EnemyManager.m_pInstance.m_bHelpState)
                return;
            if (EnemyManager.m_pInstance.m_bGameOver)
                return;
            if (EnemyManager.m_pInstance.m_bGamePause)
                return;
        }
        
        if (!focus)
        {
            Invoke_OptionAnim();
        }
    }

    /// <summary>
    /// The gates mirror OnApplicationFocus; here the app being paused is what triggers
    /// Invoke_OptionAnim.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (GameRunningData.m_pIns.m_bTeachStopGame)
            return;
        if (GameRunningData.m_pIns.m_CurrentSelectLevel == 1)
        {
            if (!optionPanelTeach.active)
            {
                return;
            }
        }
        if (statusBar.active)
        {
            return;
        }
        if (EnemyManager.m_pInstance != null)
        {
            if (EnemyManager.m_pInstance.m_bHelpState)
                return;
            if (EnemyManager.m_pInstance.m_bGameOver)
                return;
            if (EnemyManager.m_pInstance.m_bGamePause)
                return;
        }
        
        if (pause)
        {
            Invoke_OptionAnim();
        }
    }
	
	
	void Update()
    {
        // The added amounts shown here must match what PlayWinAnim actually pays. Example: Result
        // 2 with 120 gold and 5 gems reads "120+30" and "5+1". The fail labels show the plain
        // per-level totals.
        if (m_bFnishNeedAddMoneyAndGen)
        {
                if (Result == 3)
                {
                    WinGoldText.Text = CurrentLevelGoldNum.ToString()+"+50";
                    WinGemText.Text = CurrentLevelGemNum.ToString()+"+3";
                }
                else if (Result == 2)
                {
                    WinGoldText.Text = CurrentLevelGoldNum.ToString() + "+30";
                    WinGemText.Text = CurrentLevelGemNum.ToString() + "+1";
                }
                else
                {
                    WinGoldText.Text = CurrentLevelGoldNum.ToString() + "+10";
                    WinGemText.Text = CurrentLevelGemNum.ToString() + "";
                }
                FailGoldText.Text = CurrentLevelGoldNum.ToString();
                FailGemText.Text = CurrentLevelGemNum.ToString(); 
        }

        // The strip is processed before the pause gates below, so it keeps working while those
        // gates return early.
        if (m_pItemDragPanel.active)
        {
            ProcessItemPanelMove();
        }

        if (GameRunningData.m_pIns.m_bTeachStopGame)
            return;
        if (GameRunningData.m_pIns.m_CurrentSelectLevel == 1)
        {
            if (!optionPanelTeach.active)
            {
                return;
            }
        }
        // Here the active flag of the enemyManager object is checked, not EnemyManager.m_pInstance
        // for null.
        if (enemyManager.active) {
            if (EnemyManager.m_pInstance.m_bHelpState)
                return;
            if (EnemyManager.m_pInstance.m_bGameOver)
                return;
            if (EnemyManager.m_pInstance.m_bGamePause)
                return;
        }
        
        
        // During play, Escape acts like the pause button. Otherwise it pauses and shows the quit
        // confirmation, which Invoke_ButtonQuitCancel hides again.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (GameRunningData.m_pIns.isGaming)
            {
                    Invoke_OptionAnim();
            }
            else
            {
                PauseGame(true);
                gameQuit.SetActiveRecursively(true);
            }
            
        }

	}
    /// <summary>
    /// Ends the analytics session before the application quits.
    /// </summary>
    public void Invoke_ButtonQuit()
    {
        FlurryAndroid.onEndSession();
        Application.Quit();
    }
    public void Invoke_ButtonQuitCancel()
    {
        PauseGame(false);
        gameQuit.SetActiveRecursively(false);
    }

    public void Invoke_NormalAnim()
    {
        optionAnim.StopAll();
        optionAnim.Play("NormalGameZombie");
    }

    /// <summary>
    /// Pause entry point. It returns early on level 3 before NPC_TEACH_5 is unlocked, during a
    /// tutorial stop, after the level has finished, or in help state. Only the first call while
    /// unpaused disables NPC dragging and plays the pause animation. Later calls still update the
    /// teach element and play the sound.
    /// </summary>
    public void Invoke_OptionAnim()
    {
        if (GameRunningData.m_pIns.m_CurrentSelectLevel == 3 && GameRunningData.m_pIns.m_bUnlock_NPC_TEACH_5 == false) { return; }
        if (GameRunningData.m_pIns.m_bTeachStopGame)
            return;
        if (finishJudge)
        {
            return;
        }
        if (EnemyManager.m_pInstance != null) { if (EnemyManager.m_pInstance.m_bHelpState) { return; } }
		
        if( pauseJudge)
		{
            if (NPCManager.m_pInstance != null) { NPCManager.m_pInstance.CanDrag = false; }
			optionAnim.StopAll();
			optionAnim.Play("PauseGameZombie");
			pauseJudge = false;
		}

        if (GameRunningData.m_pIns.m_CurrentSelectLevel == 1)
        {
            // pauseOptionTeachLevel1 must hold at least two elements. Element 1 is hidden on level
            // 1 and shown on all other levels.
            pauseOptionTeachLevel1[1].SetActiveRecursively(false);
        }
        else
        {
            pauseOptionTeachLevel1[1].SetActiveRecursively(true);
        }
        SoundController.m_pIns.PlaySoundByName("YX001");
    }

    /// <summary>
    /// Counterpart of Invoke_OptionAnim, and it needs EnemyManager.m_pInstance to exist. It acts
    /// only while pauseJudge is false: it restores NPC dragging, plays the resume animation,
    /// reopens MainPanel and unpauses.
    /// </summary>
    public void Invoke_ResumeAnim()
    {
        if (EnemyManager.m_pInstance.m_bHelpState) { return; }
		if(finishJudge)
		{
			return;
		}
        // Marks the current pause as an ordinary one, which Invoke_MakeSureResume uses to decide
        // that no result overlay needs restoring.
        normalPauseJudge = true;
        if (!pauseJudge)
        {
            if (NPCManager.m_pInstance != null) { NPCManager.m_pInstance.CanDrag = true; }
			Time.timeScale = 1;
			
            optionAnim.StopAll();
            optionAnim.Play("ResumeGameZombie");

            pauseJudge = true;
            OpenPanel("MainPanel");
            PauseGame(false);
        }
        
        SoundController.m_pIns.PlaySoundByName("YX001");
    }

    /// <summary>
    /// Syncs the music and sound toggle buttons with the stored flags, then opens OptionPanel and
    /// pauses, which also saves the profile.
    /// </summary>
    public void Invoke_Option()
    {   if (EnemyManager.m_pInstance.m_bGameOver)
        {
            return;
        }
        if (GameRunningData.m_pIns.m_bTeachStopGame)
            return;

        EnemyManager.m_pInstance.m_bHelpState = false;
        NPCManager.m_pInstance.CanDrag = false;
        UpdateLevetText();

        if (m_MusicBtn != null)
        {
            int curState = GameRunningData.m_pIns.m_bMusicOn ? (int)MusicState.on : (int)MusicState.off;
            m_MusicBtn.SetToggleState(curState);
        }
        if (m_SoundBtn != null)
        {
            int curState = GameRunningData.m_pIns.m_bSoundOn ? (int)MusicState.on : (int)MusicState.off;
            m_SoundBtn.SetToggleState(curState);
        }

        OpenPanel("OptionPanel");
        PauseGame(true);
    }

    /// <summary>
    /// Same as Invoke_Option, but it also hides the help back button and does not call PauseGame.
    /// </summary>
    public void Invoke_OptionZombie()
    {

        if (EnemyManager.m_pInstance.m_bGameOver)
        {
            return;
        }
        if (GameRunningData.m_pIns.m_bTeachStopGame)
            return;

        EnemyManager.m_pInstance.m_bHelpState = false;
        NPCManager.m_pInstance.CanDrag = false;
        m_HelpPanelBackButton.active = false;
        UpdateLevetText();

        if (m_MusicBtn != null)
        {
            int curState = GameRunningData.m_pIns.m_bMusicOn ? (int)MusicState.on : (int)MusicState.off;
            m_MusicBtn.SetToggleState(curState);
        }
        if (m_SoundBtn != null)
        {
            int curState = GameRunningData.m_pIns.m_bSoundOn ? (int)MusicState.on : (int)MusicState.off;
            m_SoundBtn.SetToggleState(curState);
        }

        OpenPanel("OptionPanel");
    }

    /// <summary>
    /// Uses the same 16-levels-per-chapter arithmetic as GetChapterAndLevelString(true).
    /// </summary>
    void UpdateLevetText()
    {
        int CurrentChapter = (GameRunningData.m_pIns.m_CurrentSelectChapter > 1) ? (GameRunningData.m_pIns.m_CurrentSelectChapter - 1) : 0;
        int CurrentLevel = GameRunningData.m_pIns.m_CurrentSelectLevel - CurrentChapter * 16;

        LevelText.Text = GameRunningData.m_pIns.m_CurrentSelectChapter.ToString()+" - "+ CurrentLevel.ToString();
    }

    public void Invoke_PauseGameZombie()
    {
        PauseGame(true);
    }

    /// <summary>
    /// Restores the unpaused state directly, without the resume animation, and plays the normal
    /// button animation.
    /// </summary>
    public void Invoke_Resume()
    {
        pauseJudge = true;
        NPCManager.m_pInstance.CanDrag = true;
        OpenPanel("MainPanel");
        PauseGame(false);

		Invoke_NormalAnim();
    }

    /// <summary>
    /// Restarts through MenuDemoController without calling PauseGame(false) here.
    /// </summary>
    public void Invoke_Replay()
    {
        OpenPanel("MainPanel");
        MenuDemoController.usingIn.Restart();
        SoundController.m_pIns.PlaySoundByName("YX001");
		Invoke_NormalAnim();
    }

	/// <summary>
	/// Resumes first, then returns to the menu through ReturnToMenu after a 0.3 second delay.
	/// </summary>
	public void Invoke_Menu()
	{
		Invoke_ResumeAnim();
		Invoke("ReturnToMenu",0.3f);
        SoundController.m_pIns.PlaySoundByName("YX001");
	}
	void ReturnToMenu()
	{		
		MenuDemoController.usingIn.Return();
	}

    /// <summary>
    /// Undoes Invoke_Help: it re-enables the item bag and teach manager, clears the help and
    /// tutorial-stop flags, and unpauses through TeachManager.
    /// </summary>
    void Invoke_HelpBack()
    {
        ItemManager.m_pInstance.EnabelItemBagNum(true);
        teachManager.SetActiveRecursively(true);
        mask.SetActiveRecursively(false);

        EnemyManager.m_pInstance.m_bHelpState = false;
        GameRunningData.m_pIns.m_bTeachStopGame = false;
        m_HelpPanelBackButton.active = false;
        OpenPanel("OptionPanel");
        TeachManager.m_pIns.PauseGame(false);
        SoundController.m_pIns.PlaySoundByName("YX001");
    }

    public void Invoke_MakeSureMaxBombPanel()
    {
        OpenPanel("MakeSureSuperBomb");
        PauseGame(true);
    }

    /// <summary>
    /// Invoke_MainPanel unpauses first. The bomb is then found by the scene object name
    /// "ItemSuperBomb", so that object must exist under exactly that name. The negative AddGem
    /// lowers both the level and the global gem counts by Common.superBombCostGem.
    /// </summary>
    public void Invoke_MakeSureMaxBombOk()
    {

        Invoke_MainPanel();

        ItemSuperBomb tempItem = GameObject.Find("ItemSuperBomb").GetComponent<ItemSuperBomb>();
        tempItem.stateMaxBomb = ItemSuperBomb_State.State_Trigger;
        tempItem.TriggerItemMaxBomb();
        AddGem(-Common.superBombCostGem);

    }

    public void Invoke_MakeSureMaxBombCancel()
    {
        Invoke_MainPanel();
    }

    /// <summary>
    /// Each buying-panel method shows exactly one of the four purchase panels and hides the others;
    /// Invoke_BuyingPanelOk hides all four.
    /// </summary>
    public void Invoke_BuyingPanel()
    {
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


    /// <summary>
    /// Enters help state: hides the item bag count and teach manager and shows the back button that
    /// Invoke_HelpBack handles.
    /// </summary>
    public void Invoke_Help()
    {
        ItemManager.m_pInstance.EnabelItemBagNum(false);
        teachManager.SetActiveRecursively(false);
        EnemyManager.m_pInstance.m_bHelpState = true;
        m_HelpPanelBackButton.active = true;
        OpenPanel("HelpPanel");
    }

    /// <summary>
    /// Advances the selected level, unpauses, returns through MenuDemoController and saves, so the
    /// new selection persists.
    /// </summary>
    public void Invoke_Next()
    {
        timeCounter.SetActiveRecursively(true);
        GameRunningData.m_pIns.m_CurrentSelectLevel += 1;
        PauseGame(false);

        MenuDemoController.usingIn.Return();

        ProfileManager.GetSingleton().SaveProfile();
    }

    /// <summary>
    /// The toggle buttons pick up the new state the next time Invoke_Option or Invoke_OptionZombie
    /// opens the panel.
    /// </summary>
    public void Invoke_Music()
    {
		
		bool bMusicOn = !GameRunningData.m_pIns.m_bMusicOn;
		
        GameRunningData.m_pIns.ChangeMusic(bMusicOn);
        
    }

    public void Invoke_Sound()
    {
		bool bSoundOn = !GameRunningData.m_pIns.m_bSoundOn;
       	GameRunningData.m_pIns.ChangeSound(bSoundOn);
    }
    public void Invoke_MakeSureReturnF()
    {
        optionFailed.SetActiveRecursively(false);
       OpenPanel("MakesureReturnPanel");
    }
    /// <summary>
    /// Hides the finish overlay while the return confirmation is open and saves the profile.
    /// </summary>
    public void Invoke_Makesure()
    {
     optionFinish.SetActiveRecursively(false);
     OpenPanel("MakesureReturnPanel");
     ProfileManager.GetSingleton().SaveProfile();
    }
    public void Invoke_MakeSureRestartF()
    {
        optionFailed.SetActiveRecursively(false);
        OpenPanel("MakesureRestartPanel");
    }
    public void Invoke_MakesureRestart()
    {
        optionFinish.SetActiveRecursively(false);
        optionFailedLevel1.SetActiveRecursively(false);
        OpenPanel("MakesureRestartPanel");
    }
    /// <summary>
    /// Resumes, then shows the fail overlay again that Invoke_MakeSureRestartF or
    /// Invoke_MakeSureReturnF hid.
    /// </summary>
    public void Invoke_MakeSureResumeF()
    {
        Invoke_Resume();
        optionFailed.SetActiveRecursively(true);
    }
    /// <summary>
    /// After a confirmation is cancelled, this picks the overlay to restore. An ordinary pause
    /// restores none; a won level restores optionFinish; a level 1 failure restores
    /// optionFailedLevel1; any other failure restores optionFailed. msg_FnishGame clears
    /// normalPauseJudge.
    /// </summary>
    public void Invoke_MakeSureResume()
    {
        Invoke_Resume();
        if (normalPauseJudge)
        {
            optionFinish.SetActiveRecursively(false);
            optionFailed.SetActiveRecursively(false);
            
        }
        else if (finishGameJudge)
        {
            optionFinish.SetActiveRecursively(true);
        }
        else if (GameRunningData.m_pIns.m_CurrentSelectLevel == 1)
        {
            optionFailedLevel1.SetActiveRecursively(true);
        }
        else
        {
            optionFailed.SetActiveRecursively(true);
        }
        SoundController.m_pIns.PlaySoundByName("YX001");
    }
    public GameObject gameQuit;
    public bool normalPauseJudge = true;
    public bool finishGameJudge;
    public GameObject optionPanelTeach;
    public GameObject  enemyManager;
    public GameObject unlockSurviveModePanel;

    public void Invoke_MakeSureUnlockSurviveMode()
    {
        unlockSurviveModePanel.SetActiveRecursively(true);
    }

    /// <summary>
    /// Clears the survive-mode lock flag as well as hiding the panel.
    /// </summary>
    public void Invoke_HideUnlockSurviveInfoPanel()
    {
        GameRunningData.m_pIns.isSurviveModeLocked = false;
        unlockSurviveModePanel.SetActiveRecursively(false);
    }

    public void Invoke_OpenLastSuccess()
    {
        m_LastSuccessPanel.SetActiveRecursively(true);
    }

    /// <summary>
    /// Closing this panel calls EnemyManager.GameOver(true).
    /// </summary>
    public void Invoke_CloseLastSuccess()
    {
        m_LastSuccessPanel.SetActiveRecursively(false);
        EnemyManager.m_pInstance.GameOver(true);
    }

    /// <summary>
    /// Pausing sets timeScale to 0, shows the mask and saves the profile on every call; unpausing
    /// only restores timeScale and the mask. Both mirror into EnemyManager.m_bGamePause when that
    /// instance exists, which the focus, pause and Escape handlers check.
    /// </summary>
    public void PauseGame(bool bPause)
	{
        if (bPause)
        {
            Time.timeScale = 0.0f;
            m_Mask.active = true;
            ProfileManager.GetSingleton().SaveProfile();
        }
        else
        {
            Time.timeScale = 1.0f;
            m_Mask.active = false;
        }
		
		if(EnemyManager.m_pInstance != null)
		{
			EnemyManager.m_pInstance.m_bGamePause = bPause;
		}
	}

    /// <summary>
    /// Panel names must match those registered with m_pUIPanelManager.
    /// </summary>
    void OpenPanel(string panelName)
    {
        m_pUIPanelManager.BringIn(panelName);
    }

    /// <summary>
    /// Adds to both the per-level and the global gold, then shows the global total. Example: with
    /// 500 global gold, AddGold(20) shows "520" and raises CurrentLevelGoldNum by 20.
    /// </summary>
    public void AddGold(int GoldNum)
    {
        CurrentLevelGoldNum += GoldNum;
        GameRunningData.m_pIns.m_GlobleMoney += GoldNum;
        GoldText.text = GameRunningData.m_pIns.m_GlobleMoney.ToString();
    }

    /// <summary>
    /// Works like AddGold for gems; a negative amount subtracts from both counts.
    /// </summary>
    public void AddGem(int GemNum)
    {
        CurrentLevelGemNum += GemNum;
        GameRunningData.m_pIns.m_GlobleGem += GemNum;
        GemText.text = GameRunningData.m_pIns.m_GlobleGem.ToString();
    }

	/// <summary>
	/// A true argument means the level was won. finishJudge then blocks the pause and resume paths
	/// and NPC dragging is turned off. A win opens FinishPanel and defers scoring and rewards to
	/// PlayWinAnim. A loss scores at once only to fill the stat labels, sets the result-text flag
	/// and saves.
	/// </summary>
	public void msg_FnishGame( bool finish ) {
        normalPauseJudge = false;
        finishJudge = true;
        NPCManager.m_pInstance.CanDrag = false;
        if (finish)
        {
            finishGameJudge = true;
            OpenPanel("FinishPanel");
         
                optionFinish.SetActiveRecursively(true);
     
            // Invoke resolves the name at runtime, so it must match PlayWinAnim.
            Invoke("PlayWinAnim", 1.0f);
            MusicController.m_pIns.PlayMusicByIndex(1, false);
            timeCounter.SetActiveRecursively(false);
			
            Dictionary<string, string> articleParamsLevel = new Dictionary<string, string>();
            string levelString = GetChapterAndLevelString(false);
            articleParamsLevel.Add("level", levelString);
            FlurryAndroid.logEvent("LevelComplete", articleParamsLevel);
			
			
        }
        else
        {
            finishGameJudge = false;
            OpenPanel("FaildPanel");
            if (GameRunningData.m_pIns.m_CurrentSelectLevel == 1)
            {
                optionFailedLevel1.SetActiveRecursively(true);
            }
            else
            {

                optionFailed.SetActiveRecursively(true);
            }
            ComputeScore();
            m_bFnishNeedAddMoneyAndGen = true;
            MusicController.m_pIns.PlayMusicByIndex(2, false); 
            ProfileManager.GetSingleton().SaveProfile();
			
			Dictionary<string, string> articleParamsFail = new Dictionary<string, string>();
            string levelString = GetChapterAndLevelString(false);
            articleParamsFail.Add("level",levelString);
            FlurryAndroid.logEvent("LevelFail",articleParamsFail);

        }
	}
    /// <summary>
    /// Stores Result+1 as the state of the current level at index level-1. Example: level 5 with 2
    /// stars sets m_LevelState[4]=3. The next level sits at index m_CurrentSelectLevel.
    /// </summary>
    void PlayWinAnim()
    {
        
         Result = ComputeScore();
        GameRunningData.m_pIns.m_LevelState[GameRunningData.m_pIns.m_CurrentSelectLevel - 1] = Result + 1;
		// This bound keeps the next-level index inside m_LevelState when the last level is won.
		if (GameRunningData.m_pIns.m_CurrentSelectLevel < GameRunningData.m_pIns.m_LevelState.Length) {
			int state = GameRunningData.m_pIns.m_LevelState[GameRunningData.m_pIns.m_CurrentSelectLevel];
			// The next level is unlocked only if it is still locked, so replays do not overwrite its
			// earned stars.
			if (state == (int)LEVEL_STATE.LOCK) {
				GameRunningData.m_pIns.m_FinalLevel = GameRunningData.m_pIns.m_CurrentSelectLevel + 1;
			
				// Levels 9, 21 and 40 are unlocked as BETTING instead of OPEN.
				if (GameRunningData.m_pIns.m_FinalLevel == 9 || GameRunningData.m_pIns.m_FinalLevel == 21 || GameRunningData.m_pIns.m_FinalLevel == 40 ) {
					GameRunningData.m_pIns.m_LevelState[GameRunningData.m_pIns.m_CurrentSelectLevel] = (int)LEVEL_STATE.BETTING;
				} else {
					GameRunningData.m_pIns.m_LevelState[GameRunningData.m_pIns.m_CurrentSelectLevel] = (int)LEVEL_STATE.OPEN;
				}
			}
		}
		
        // All three stars are enabled first, then the branches below hide the unearned ones.
        WinStars[0].renderer.enabled = true;
        WinStars[1].renderer.enabled = true;
        WinStars[2].renderer.enabled = true;
        if ( Result==3 )
		{
			GameRunningData.m_pIns.m_GlobleMoney += 50;
            GameRunningData.m_pIns.m_GlobleGem += 3;
            WinStars[0].animation.Play();
            WinStars[1].animation.Play();
            WinStars[2].animation.Play();
		}
        else if( Result==2 )
		{
			GameRunningData.m_pIns.m_GlobleMoney += 30;
            GameRunningData.m_pIns.m_GlobleGem += 1;
            WinStars[0].animation.Play();
            WinStars[1].animation.Play();
            WinStars[2].renderer.enabled = false;
		}
		else 
		{
			GameRunningData.m_pIns.m_GlobleMoney += 10;
            WinStars[0].animation.Play();
            WinStars[1].renderer.enabled = false;
            WinStars[2].renderer.enabled = false;
		}
		
        // Set after the rewards are paid, so Update starts showing the bonus text.
        m_bFnishNeedAddMoneyAndGen = true;
        ProfileManager.GetSingleton().SaveProfile();
    }
	
	
	/// <summary>
	/// Computes the hit rate and fence health as percentages and fills the stat labels. The 3-star
	/// test and the later counts use strict comparisons. Example: hit 95, fence 85, time 70 gives 3
	/// stars; hit 70, fence 40, time 40 meets two of the three, so 2 stars; exactly 60 hit counts
	/// for nothing.
	/// </summary>
	int ComputeScore()				//计算得分
	{
        float fHitRate = NPCManager.m_pInstance.HitRate * 100.0f;
		GameObject	fenceObj = EnemyManager.m_pInstance.m_Fence;
		Fence	fence = (Fence)fenceObj.GetComponent("Fence");
		float fenceRate = fence.m_HP / fence.m_BaseHP * 100.0f; 
		float time = GameTimer.m_pInstance.m_GameTime;
        WinHitRateText.Text = "" + (int)fHitRate;
        FailHitRateText.Text = "" + (int)fHitRate;
        HPRateText.Text = "" + (int)fenceRate;
        Debug.Log(GameTimer.m_pInstance.m_GameTimeString);
        LastTimeText.Text = "" + GameTimer.m_pInstance.m_GameTimeString;
		
		//标准:命中率超过90抖时间大于60 栅栏大于80 得3星
		if(fHitRate > 90 && fenceRate > 80 && time > 60)
			return 3;

		int levels = 0;
		if(fHitRate > 60)
			levels++;
		if(fenceRate > 50)
			levels++;
		if(time>30)
			levels++;
		
		//命中率大于60 栅栏大于50 时间大于30 至少两项满足得2星
		if(levels >=2 )
			return 2;
		return 1;
	}
	
	
	//角色栏拖动
	void ProcessItemPanelMove()
	{
		
		if(Input.GetMouseButton(0))
		{
			m_bNeedCheckItemMove = true;
			return ;
		}
		
		
		if(m_bNeedCheckItemMove)
		{
			m_bNeedCheckItemMove = false;
			
			float minOffset = 10000.0f;
			for(int i=0;i<m_Items.Length;i++)
			{
				float curOffset = m_Items[i].transform.position.x - m_pItemDragPanel.transform.position.x;
				
				if( minOffset > Mathf.Abs(curOffset) )
				{
					
					minOffset = Mathf.Abs(curOffset);
					m_CurrentTargetItem = i;
					
					// MoveToItem is called each time a closer item is found, so the last call
					// highlights the nearest one.
					MoveToItem(i);
				}
			}
			
			// If the nearest item is already within 1 unit, no easing starts.
			if(minOffset > 1.0f)
			{
				m_bItemPanelMoving = true;
			}
			
		}
		
		if(m_bItemPanelMoving)
		{
			
			
			float curOffset = m_Items[m_CurrentTargetItem].transform.position.x - m_pItemDragPanel.transform.position.x;
				
			
			
			if(Mathf.Abs(curOffset) <= 1.0f)
			{
				m_pItemDragPanel.transform.position = new Vector3(m_Items[m_CurrentTargetItem].transform.position.x , 0 , 0);
				m_bItemPanelMoving = false;
			}
			else
			{
				float moveX = curOffset * m_MapAutoTransSpeed *0.015f;
				m_pItemDragPanel.transform.Translate(moveX , 0, 0 );
			}
			
		}
		
	}
	
	/// <summary>
	/// Enlarges the object at index kItemIndex-1, clamped to 0, to scale 1.1 and resets the others.
	/// Item indices 0 and 1 therefore both highlight object 0.
	/// </summary>
	public void MoveToItem(int kItemIndex)
	{

        kItemIndex =  kItemIndex > 0 ? kItemIndex - 1 : 0;
		for(int i=0;i<m_Item_Objects.Length;i++)
		{
           
			if( i == kItemIndex)
			{
				m_Item_Objects[i].transform.localScale = new Vector3(1.1f,1.1f,1.1f);
			}
			else
			{
				m_Item_Objects[i].transform.localScale = new Vector3(1f,1f,1f);
			}
			
			
		}
		
	}
	
}
