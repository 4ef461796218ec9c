/*
 * Drives the main menu: it handles button callbacks, Escape-key navigation, the quit dialog, the
 * credits view and a single combined music/sound toggle. Most handlers return early while the quit
 * dialog is up, the daily-login popup is active, or an ad is showing. Play and Survive start a
 * click animation, move one shared bomb effect to the button, play a sound, and then load their
 * scene 0.5 s later through Invoke. Scene changes go through GameRunningData's LoadScene.
 */
using UnityEngine;

public class MainMenuUIController : MonoBehaviour {
	
	public UIPanelManager m_pUIPanelManager;
	
	public GameObject AvatarObj;
	private EasyMotion2D.SpriteAnimation AvatarAnimation;
	private int AvatarAnimState = 1;
	public GameObject avatarObjSurvive;
	private EasyMotion2D.SpriteAnimation avatarAnimationSurvive;
	private EasyMotion2D.SpriteRenderer AvatarRenderer;
	public GameObject avatar;
	
	public GameObject mainPanel;
	public  UIStateToggleBtn buttonSound;
	
	public UIStateToggleBtn	m_MusicBtn = null;
	public UIStateToggleBtn m_SoundBtn = null;
	
	public GameObject m_SettingsPanel = null;
	
	public GameObject m_Avatar = null;
	
	public GameObject creditsPanel;
	
	public GameObject musicBtn;
	public GameObject creditsBtn;
	
	public GameObject bombEffectPrefab;
	private GameObject bombEffectObj;
	
	public GameObject gameQuit;
	public GameObject gameQuitCollider;
	
	public GameObject unlockSurviveModePanel;
	
	void Start ()
	{
		// When levelDog is 0, it seeds the gem and money totals. Setting levelDog to 1 keeps this
		// branch from running again while it stays nonzero.
		if(GameRunningData.m_pIns.levelDog == 0)
		{
			GameRunningData.m_pIns.m_GlobleGem = 1000;
			GameRunningData.m_pIns.m_GlobleMoney = 10000;
			GameRunningData.m_pIns.levelDog = 1;
		}
		
		gameQuit.SetActiveRecursively(false);
		unlockSurviveModePanel.SetActiveRecursively(false);
		
		
		MusicController.m_pIns.PlayOriginalMusic();
		
		DisplayLevelInfo();
		
		if (GameRunningData.m_pIns.m_bMusicOn)
		{
			buttonSound.SetState((int)MusicState.on);
		}
		else
		{
			buttonSound.SetState((int)MusicState.off);
		}
	
	}
	
	void Awake()
	{
		AvatarRenderer = AvatarObj.GetComponent ("SpriteRenderer") as EasyMotion2D.SpriteRenderer;
		AvatarAnimation = AvatarObj.GetComponent ("SpriteAnimation") as EasyMotion2D.SpriteAnimation;
		
		avatarAnimationSurvive = avatarObjSurvive.GetComponent ("SpriteAnimation") as EasyMotion2D.SpriteAnimation;
		
		// One bomb instance is created off-view here and repositioned by PlayBomb on each use,
		// instead of spawning a new one per click.
		bombEffectObj = Instantiate(bombEffectPrefab,Common.SPAWN_POS_NO_VIEW,Quaternion.identity) as GameObject;
	}

	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape first backs out of the credits view. Otherwise it opens the quit dialog,
			// which applies its own guards.
			if(creditsPanel.active)
			{
				Invoke_MainPanel();
			}else
			{
				InvokeQuitPanel();//quit game panel
			}
		}
	}
	
	public void InvokeQuitPanel()
	{
		if(gameQuit.active) return;

		if(DailyLoginPlugin.m_pIns.isDailyLogin)return;
		
		if(PGAdvertise.sharedInstance.IsShowing())return;
		
		gameQuit.SetActiveRecursively(true);
		// Pausing time freezes the menu while the dialog is shown. Invoke_ButtonQuitCancel
		// restores it to 1.
		Time.timeScale = 0;
	}
	
	public void Invoke_ButtonQuit()
	{
		FlurryAndroid.onEndSession();
		Application.Quit();
	}
	
	public void Invoke_ButtonQuitCancel()
	{
		Time.timeScale = 1;
		BoxCollider tmpCol = gameQuitCollider.GetComponent ("BoxCollider") as BoxCollider;
		tmpCol.size = new Vector3(tmpCol.size.x,tmpCol.size.y,tmpCol.size.z);
		gameQuit.SetActiveRecursively(false);
	}
	
	public void DisplayLevelInfo()
	{
		
	}
	
	public void Invoke_Music()
	{
		if(gameQuit.active)return;
		
		if(DailyLoginPlugin.m_pIns.isDailyLogin)return;
		
		if(PGAdvertise.sharedInstance.IsShowing())return;
		
		// Music and sound are switched together as one setting.
		if (GameRunningData.m_pIns.m_bMusicOn)
		{
			GameRunningData.m_pIns.ChangeMusic (false);
			GameRunningData.m_pIns.ChangeSound (false);
			buttonSound.SetState((int)MusicState.off);
			
			GameRunningData.m_pIns.m_bMusicOn = false;
			GameRunningData.m_pIns.m_bSoundOn = false;
		}
		else
		{
			GameRunningData.m_pIns.ChangeMusic (true);
			GameRunningData.m_pIns.ChangeSound (true);
			buttonSound.SetState((int)MusicState.on);
			
			GameRunningData.m_pIns.m_bMusicOn = true;
			GameRunningData.m_pIns.m_bSoundOn = true;
		}
	}
	
	public void Invoke_Sound()
	{
		if(gameQuit.active)return;
		
		// It flips only the sound channel, based on the stored flag. Unlike Invoke_Music, it does
		// not write m_bSoundOn itself and checks only the quit dialog.
		bool bSoundOn = !GameRunningData.m_pIns.m_bSoundOn;
		
		GameRunningData.m_pIns.ChangeSound (bSoundOn);
	}
	
	private void OpenPanel(string panelName)
	{
		m_pUIPanelManager.BringIn( panelName );
	}
	
	public void Invoke_Play()
	{
		if(gameQuit.active)return;

		if(DailyLoginPlugin.m_pIns.isDailyLogin)return;
		
		if(PGAdvertise.sharedInstance.IsShowing())return;
		
		// If the click clip is already playing, repeated taps cannot restart it or schedule a
		// second scene load.
		if (AvatarAnimation.clip.name == "MainPlay_Click")
		{
			return;
		}
		
		AvatarAnimation.StopAll();
		AvatarAnimation.Play ("MainPlay_Click");
		// surviveJudge is set to false for the normal mode, while the survive button sets it to
		// true before its own load.
		GameRunningData.m_pIns.surviveJudge = false;
		
		SoundController.m_pIns.PlaySoundByName("explore");
		
		//bomb
		PlayBomb(AvatarObj.transform.position);
		
		// The method name is passed as a string, so renaming StartPlay would silently break this
		// call. The 0.5 s delay lets the animation and bomb play first.
		Invoke("StartPlay",0.5f);
	}
	
	public void Invoke_SurviveBtn()
	{
		if(gameQuit.active)return;

		if(DailyLoginPlugin.m_pIns.isDailyLogin)return;
		
		if(PGAdvertise.sharedInstance.IsShowing())return;
		
		// Survive opens either when every enemy is unlocked or when the selected level is above
		// 54. For example, level 55 passes and level 54 shows the unlock info panel instead.
		if(GameRunningData.m_pIns.IsUnlockAllEnemy())
		{
			if (avatarAnimationSurvive.clip.name == "Survive_Click")
			{
				return;
			}
			avatarAnimationSurvive.StopAll();
			avatarAnimationSurvive.Play ("Survive_Click");
			GameRunningData.m_pIns.surviveJudge = true;
			SoundController.m_pIns.PlaySoundByName("explore");
			PlayBomb(avatarObjSurvive.transform.position);
			Invoke("Invoke_Survive",0.5f);
		}else
		{
			if(GameRunningData.m_pIns.m_CurrentSelectLevel > 54)
			{
				if (avatarAnimationSurvive.clip.name == "Survive_Click")
				{
					return;
				}
				avatarAnimationSurvive.StopAll();
				avatarAnimationSurvive.Play ("Survive_Click");
				GameRunningData.m_pIns.surviveJudge = true;
				SoundController.m_pIns.PlaySoundByName("explore");
				PlayBomb(avatarObjSurvive.transform.position);
				Invoke("Invoke_Survive",0.5f);
			}else
			{
				// This panel stays up until Invoke_HideUnlockSurviveInfoPanel hides it.
				unlockSurviveModePanel.SetActiveRecursively(true);
			}
		}
		
	}
	
	public void Invoke_HideUnlockSurviveInfoPanel()
	{
		unlockSurviveModePanel.SetActiveRecursively(false);
	}
	
	private void PlayBomb(Vector3 position)
	{
		EffectBase pFx = (bombEffectObj.GetComponent("EffectBase") as EffectBase);
		// If the effect object has no EffectBase, nothing plays and no error is raised.
		if(pFx)
		{
			pFx.transform.position = position;
			pFx.PlayEffect();
		}
	}
	
	void StartPlay ()
	{
		GameRunningData.m_pIns.LoadScene("Demo");
	}
	
	public void Invoke_Shop ()
	{
		// m_whereIntoShop is set to 0 before the Shop scene loads.
		GameRunningData.m_pIns.m_whereIntoShop = 0;
		GameRunningData.m_pIns.LoadScene("Shop");
	}
	
	public void Invoke_Survive()
	{
		GameRunningData.m_pIns.LoadScene("Survive");
	}
	
	public void Invoke_Manual ()
	{
		GameRunningData.m_pIns.LoadScene("Manual");
	}

	public void Invoke_OptionPanel()
	{
		m_pUIPanelManager.BringIn( "OptionPanel" );
	}
	
	public void Invoke_MainPanel()
	{
		// This undoes Invoke_Credits exactly: credits are hidden, and the avatar, main panel,
		// music button and credits button come back.
		creditsPanel.SetActiveRecursively(false);
		avatar.SetActiveRecursively(true);
		mainPanel.SetActiveRecursively(true);
		musicBtn.active = true;
		creditsBtn.active = true;
	}
	
	public void Invoke_Credits()
	{
		if(gameQuit.active)return;
		
		if(DailyLoginPlugin.m_pIns.isDailyLogin)return;
		
		if(PGAdvertise.sharedInstance.IsShowing())return;
		
		musicBtn.active = false;
		creditsBtn.active = false;
		creditsPanel.SetActiveRecursively(true);
		avatar.SetActiveRecursively(false);
		mainPanel.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// It clears every PlayerPrefs entry, re-initializes the profile, resets the level to 1, resets
	/// levelDog to 1 and the other creature levels to 0, then saves.
	/// </summary>
	private void TestDeleteAll()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.DeleteKey(ProfileManager.SaveFile);
		ProfileManager.m_pIns.Init();
		GameRunningData.m_pIns.m_CurrentSelectLevel = 1;
		GameRunningData.m_pIns.levelDog = 1;
		GameRunningData.m_pIns.levelBird = 0;
		GameRunningData.m_pIns.levelHedgehog = 0;
		GameRunningData.m_pIns.levelTurtle = 0;
		GameRunningData.m_pIns.levelWolf = 0;
		GameRunningData.m_pIns.levelRhino = 0;
		GameRunningData.m_pIns.levelCow = 0;
		GameRunningData.m_pIns.levelLion = 0;
		GameRunningData.m_pIns.levelBear = 0;
		GameRunningData.m_pIns.levelSkunk = 0;
		GameRunningData.m_pIns.levelElephant = 0;
		ProfileManager.GetSingleton().SaveProfile();
	}
	
	public void Invoke_Credit()
	{
		m_pUIPanelManager.BringIn( "CreditPanel" );
	}
	
	public void Invoke_EulaAction()
	{
		Application.OpenURL("http://terms.publisher.example/legalapp/mobileeula/US/en/GM/");
	}
	
	public void Invoke_PrivacyAction()
	{
		Application.OpenURL("http://terms.publisher.example/legalapp/WEBPRIVACY/US/en/PC/");
	}
	
	public void Invoke_TermsAction()
	{
		Application.OpenURL("http://terms.publisher.example/legalapp/WEBTERMS/US/en/PC/");
	}

}
