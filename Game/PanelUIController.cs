/*
 * Switches between the four tabs of the shop screen: equip, talent, item and IAP. Each tab handler
 * sets tabButtonList and icon so that only the chosen index is in state 1, brings its panel in
 * through UIPanelManager, and shows or hides the shop background. Leaving the item or IAP tabs
 * resets the IAP highlight animations. Start opens the talent tab without a click sound. Awake
 * stores this instance in the static usingIn field and caches the sprite components that the
 * handlers stop or play.
 */
using UnityEngine;

public class PanelUIController : MonoBehaviour {
	
	public UIPanelManager m_pUIPanelManager;
	
	public GameObject shopBgUIPanel;
	public GameObject equipUIPanel;
	public GameObject talentUIControler;
	public GameObject shopUIControler;
	
	public GameObject[] OnSellIAP;
	public GameObject[] OnSellItems;
	public GameObject OnSellItemsFence;
	
	public UIStateToggleBtn[] tabButtonList;
	public UIStateToggleBtn[] icon;
	
	public bool talentSwitchJudge = true;
	
	public GameObject[] locked;
	
	public static  PanelUIController usingIn;
	
	private EasyMotion2D.SpriteAnimation spriteAnimation;
	private EasyMotion2D.SpriteRenderer spriteRenderer;
	
	public void Invoke_OpenEquipPanel()
	{
		// An active shop background means the item or IAP tab was open, so the IAP highlights are
		// reset before leaving.
		if(shopBgUIPanel.active){
			this.DisplayNormalAnimation();
		}
		SoundController.m_pIns.PlaySoundByName ("btn_click");
		
		// On level 2 or 3, opening this tab starts the matching tutorial step until its unlock
		// flag is set.
		if(GameRunningData.m_pIns.m_CurrentSelectLevel==2&&!GameRunningData.m_pIns.m_bUnlock_NPC_TEACH_4)
		{
			TeachManager.m_pIns.iTeach = 4;
			TeachManager.m_pIns.TeachTalentMenu();
		}
		
		if(GameRunningData.m_pIns.m_CurrentSelectLevel==3&&!GameRunningData.m_pIns.m_bUnlock_NPC_TEACH_7)
		{
			TeachManager.m_pIns.iItemIndex = 7;
			TeachManager.m_pIns.TeachItemMenu();
		}
		
		
		ShopUIController shopController
		= shopUIControler.GetComponent ("ShopUIController") as ShopUIController;
		shopController.AnimationAllStop();

		this.tabButtonList[0].SetState(1);
		this.tabButtonList[1].SetState(0);
		this.tabButtonList[2].SetState(0);
		this.tabButtonList[3].SetState(0);
		this.icon[0].SetState(1);
		this.icon[1].SetState(0);
		this.icon[2].SetState(0);
		this.icon[3].SetState(0);
		
		this.OpenPanel( "EquipUIPanel" );
		
		this.shopBgUIPanel.SetActiveRecursively(false);
		
		EquipUIController equipController
		= equipUIPanel.GetComponent ("EquipUIController") as EquipUIController;
		// The equip controller is refreshed only after the panel has been brought in.
		equipController.Invoke_ItemOpenEquipOK();
	}
	
	public void Invoke_OpenTalentPanel()
	{
		if(this.shopBgUIPanel.active)
		{
			this.DisplayNormalAnimation();
		}
		Invoke_OpenTalentPanel(false);
		spriteAnimation.StopAll();
	}
	
	/// <summary>
	/// The bool overload lets Start open this default tab silently, while the button path passes
	/// false to play the click sound.
	/// </summary>
	public void Invoke_OpenTalentPanel(bool disableSound)
	{
		spriteAnimation.StopAll();
		if(!disableSound)
		{
			SoundController.m_pIns.PlaySoundByName ("btn_click");
		}
		talentSwitchJudge=true;
		
		ShopUIController shopController = shopUIControler.GetComponent ("ShopUIController") as ShopUIController;
		shopController.AnimationAllStop();
		
		this.OpenPanel( "TalentUIPanel" );
		this.tabButtonList[0].SetState(0);
		this.tabButtonList[1].SetState(1);
		this.tabButtonList[2].SetState(0);
		this.tabButtonList[3].SetState(0);
		this.icon[0].SetState(0);
		this.icon[1].SetState(1);
		this.icon[2].SetState(0);
		this.icon[3].SetState(0);
		this.shopBgUIPanel.SetActiveRecursively(false);
		
		// Lock markers are updated before the talent controller initializes.
		InitLocked();
		TalentUIControler talentController = talentUIControler.GetComponent ("TalentUIControler") as TalentUIControler;
		talentController.InitGame();
	}
	
	public void Invoke_OpenItemPanel()
	{
		if(this.shopBgUIPanel.active){
			this.DisplayNormalAnimation();
		}
		spriteAnimation.StopAll();
		SoundController.m_pIns.PlaySoundByName ("btn_click");
		
		this.tabButtonList[0].SetState(0);
		this.tabButtonList[1].SetState(0);
		this.tabButtonList[2].SetState(1);
		this.tabButtonList[3].SetState(0);
		this.icon[0].SetState(0);
		this.icon[1].SetState(0);
		this.icon[2].SetState(1);
		this.icon[3].SetState(0);
		
		this.OpenPanel( "ItemUIPanel" );
		
		this.shopBgUIPanel.SetActiveRecursively(true);
		
		ShopUIController shopController = shopUIControler.GetComponent ("ShopUIController") as ShopUIController;
		shopController.ChangeOnSellItem("None");
		shopController.ChangeDefaultDialog();
		// Calling Start directly re-runs the shop controller's setup as a refresh after the "None"
		// selection.
		shopController.Start();//refresh
		
		ShopItemFence fenceItem = OnSellItemsFence.GetComponent ("ShopItemFence") as ShopItemFence;
		fenceItem.NormalStatus();
		// It expects at least seven entries in OnSellItems and resets each one to its normal look.
		for(int i = 0; i < 7; i++)
		{
			ShopItem item = OnSellItems[i].GetComponent ("ShopItem") as ShopItem;
			item.NormalItemStatus();
		}
	}
	
	void Awake()
	{
		usingIn = this;
		spriteAnimation = gameObject.GetComponent ("SpriteAnimation") as EasyMotion2D.SpriteAnimation;
		spriteRenderer = gameObject.GetComponent ("SpriteRenderer") as EasyMotion2D.SpriteRenderer;
	}
	
	public void Invoke_OpenIAPPanel()
	{
		spriteAnimation.StopAll();
		SoundController.m_pIns.PlaySoundByName ("btn_click");
		
		this.tabButtonList[0].SetState(0);
		this.tabButtonList[1].SetState(0);
		this.tabButtonList[2].SetState(0);
		this.tabButtonList[3].SetState(1);
		this.icon[0].SetState(0);
		this.icon[1].SetState(0);
		this.icon[2].SetState(0);
		this.icon[3].SetState(1);
		
		this.OpenPanel( "IAPUIPanel" );
		
		this.shopBgUIPanel.SetActiveRecursively(true);
		// The highlight runs 0.2 s after the panel is brought in, measured in scaled time.
		Invoke ("DisplayMaxGold",0.2f);
	}
	
	public void Invoke_OpenIAPPanelGem()
	{
		spriteAnimation.StopAll();
		SoundController.m_pIns.PlaySoundByName ("btn_click");
		
		this.tabButtonList[0].SetState(0);
		this.tabButtonList[1].SetState(0);
		this.tabButtonList[2].SetState(0);
		this.tabButtonList[3].SetState(1);
		this.icon[0].SetState(0);
		this.icon[1].SetState(0);
		this.icon[2].SetState(0);
		this.icon[3].SetState(1);
		
		this.OpenPanel( "IAPUIPanel" );
		
		this.shopBgUIPanel.SetActiveRecursively(true);
		Invoke ("DisplayMaxGem",0.2f);
	}	
	
	private void DisplayMaxGold()
	{
		ShopUIController shopController = shopUIControler.GetComponent ("ShopUIController") as ShopUIController;
		shopController.ChangeOnSellItem("Gold3");
		shopController.ChangeMaxDialog();
		
		// All six IAP entries are reset first, so only the chosen entry ends up highlighted: index
		// 5 here and index 2 in DisplayMaxGem. OnSellIAP needs at least six entries.
		for(int i = 0; i < 6; i++)
		{
			IAPGem item = OnSellIAP[i].GetComponent ("IAPGem") as IAPGem;
			item.NormalIAPStatus();
		}
		IAPGem maxItem = OnSellIAP[5].GetComponent ("IAPGem") as IAPGem;
		maxItem.DisplayMaxGold();
	}
	
	public void DisplayMaxGem()
	{
		ShopUIController shopController = shopUIControler.GetComponent ("ShopUIController") as ShopUIController;
		shopController.ChangeOnSellItem("NewGem3");
		shopController.ChangeMaxGemDialog();
		
		for(int i = 0; i < 6; i++)
		{
			IAPGem item = OnSellIAP[i].GetComponent ("IAPGem") as IAPGem;
			item.NormalIAPStatus();
		}
		IAPGem maxItem = OnSellIAP[2].GetComponent ("IAPGem") as IAPGem;
		maxItem.DisplayMaxGold();
	}
	public void DisplayNormalAnimation()
	{
		for(int i = 0; i < 6; i++)
		{
			IAPGem item = OnSellIAP[i].GetComponent ("IAPGem") as IAPGem;
			item.NormalIAPStatus();
		}
	}
	
	private void OpenPanel(string panelName)
	{
		m_pUIPanelManager.BringIn( panelName );
	}
	
	public void Start()
	{
		Invoke_OpenTalentPanel(true);
		spriteAnimation.StopAll();
	}
	
	public void SelectNPCJudge()
	{
		Invoke_OpenEquipPanel();
		// It switches to the equip tab and then plays the "NoNPCAnim" clip at a fixed position.
		// StopSelectNPCJudgeAnim stops that clip.
		spriteAnimation.transform.position = new Vector3(-20,70,0);
		spriteAnimation.StopAll();
		spriteAnimation.Play ("NoNPCAnim");
	}
	
	public void StopSelectNPCJudgeAnim()
	{
		spriteAnimation.StopAll();
	}
	
	public void InitLocked()
	{
		// Markers are only ever hidden here, never shown again. A creature level above 2 unlocks
		// its slots; for example, levelDog 3 hides markers 0 to 2, while levelDog 2 leaves them
		// visible. locked needs at least ten entries.
		if(GameRunningData.m_pIns.levelDog > 2)
		{
			locked[0].SetActiveRecursively(false);
			locked[1].SetActiveRecursively(false);
			locked[2].SetActiveRecursively(false);
		}
		if(GameRunningData.m_pIns.levelBird > 2)
		{
			locked[3].SetActiveRecursively(false);
		}
		if(GameRunningData.m_pIns.levelHedgehog > 2)
		{
			locked[4].SetActiveRecursively(false);
		}
		if(GameRunningData.m_pIns.levelTurtle > 2)
		{
			locked[5].SetActiveRecursively(false);
		}
		if(GameRunningData.m_pIns.levelWolf > 2)
		{
			locked[6].SetActiveRecursively(false);
		}
		if(GameRunningData.m_pIns.levelRhino > 2)
		{
			locked[7].SetActiveRecursively(false);
		}
		if(GameRunningData.m_pIns.levelCow > 2)
		{
			locked[8].SetActiveRecursively(false);
		}
		// The last marker needs all three of lion, bear and skunk above 4. For example, levels 5,
		// 5 and 4 keep it locked.
		if(GameRunningData.m_pIns.levelLion > 4 && GameRunningData.m_pIns.levelBear > 4 && GameRunningData.m_pIns.levelSkunk > 4)
		{
			locked[9].SetActiveRecursively(false);
		}
	}
}
