/*
 * Runs a shop screen in which a selected entry name sets the preview sprites, the description
 * dialog and the owned count, and a Buy tap spends coins or gems held in the GameRunningData
 * singleton. Buying can raise stackable item counts, upgrade the launcher or fence tier, or remove
 * ads. Prices for stackable items grow with the owned count and are recomputed and redrawn after a
 * purchase. Coin and gem packs go through Google Play billing when the plugin is on: BuyGold or
 * BuyGem marks a request pending, Update times it out, and the billing events hooked in Awake
 * settle it through GooglePurchaseSuccess or GooglePurchaseFailed.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopUIController : MonoBehaviour {

	public GameObject OnSellItem;
	public GameObject ChasherAnim;

	public GameObject LauncherItem;
	public GameObject FenceItem;

	public GameObject SellDialog;
	public GameObject RemoveADItem;

	public GameObject staticTop;
	public GameObject statusBar;

	/// <summary>
	/// Fetched in Start from statusBar; Update calls DisplayMoney on it every frame, so balances
	/// changed here show up without an explicit refresh.
	/// </summary>
	StatusTopBarControler statusBarInfo;
	
	/// <summary>
	/// Public but overwritten in Start with the component on OnSellItem; changeEquipment looks up
	/// its "root1" and "root2" layers to swap the preview.
	/// </summary>
	public EasyMotion2D.SpriteRenderer 	OnSellItemRenderer;
	private EasyMotion2D.SpriteRenderer	ChasherAnimRenderer;
	private EasyMotion2D.SpriteAnimation ChasherAnimation;
	/// <summary>
	/// Assigned in Start; changeDialog returns early while this is null, so dialog changes
	/// requested before Start do nothing.
	/// </summary>
	private EasyMotion2D.SpriteRenderer DialogRenderer;

	/// <summary>
	/// Preview sprites that ChangeOnSellItem puts in the "root1" slot; the launcher sprites ending
	/// in 2 fill the "root2" slot for the two launcher entries.
	/// </summary>
	public EasyMotion2D.Sprite SpriteItemBomb;
	public EasyMotion2D.Sprite SpriteItemIce;
	public EasyMotion2D.Sprite SpriteItemAwake;
	public EasyMotion2D.Sprite SpriteItemChest;
	public EasyMotion2D.Sprite SpriteItemLauncherCrystal;
	public EasyMotion2D.Sprite SpriteItemLauncherCrystal2;
	public EasyMotion2D.Sprite SpriteItemLauncherGold;
	public EasyMotion2D.Sprite SpriteItemLauncherGold2;
	public EasyMotion2D.Sprite SpriteItemScarecrow;
	public EasyMotion2D.Sprite SpriteItemVaccine;
	public EasyMotion2D.Sprite SpriteItemWind;
	public EasyMotion2D.Sprite SpriteItemSuperFence;
	public EasyMotion2D.Sprite SpriteItemMagicFence;
	public EasyMotion2D.Sprite SpriteItemRemoveAD;
	public EasyMotion2D.Sprite SpriteIAPGem1;
	public EasyMotion2D.Sprite SpriteIAPGem2;
	public EasyMotion2D.Sprite SpriteIAPGem3;
	public EasyMotion2D.Sprite SpriteIAPGem4;
	public EasyMotion2D.Sprite SpriteIAPGem5;
	public EasyMotion2D.Sprite SpriteIAPGem6;

	/// <summary>
	/// Sprites for the "DialogRoot" layer set through changeDialog; defaultDialog is what
	/// ChangeDefaultDialog restores.
	/// </summary>
	public EasyMotion2D.Sprite defaultDialog;
	public EasyMotion2D.Sprite SpriteItemBombText;
	public EasyMotion2D.Sprite SpriteItemIceText;
	public EasyMotion2D.Sprite SpriteItemAwakeText;
	public EasyMotion2D.Sprite SpriteItemChestText;
	public EasyMotion2D.Sprite SpriteItemLauncherCrystalText;
	public EasyMotion2D.Sprite SpriteItemLauncherGoldText;
	public EasyMotion2D.Sprite SpriteItemScarecrowText;
	public EasyMotion2D.Sprite SpriteItemVaccineText;
	public EasyMotion2D.Sprite SpriteItemWindText;
	public EasyMotion2D.Sprite SpriteNotEnoughCoinText;
	public EasyMotion2D.Sprite SpriteNotEnoughGemText;
	public EasyMotion2D.Sprite SpriteItemSuperFenceText;
	public EasyMotion2D.Sprite SpriteItemMagicFenceText;
	public EasyMotion2D.Sprite SpriteItemRemoveADText;
	public EasyMotion2D.Sprite SpriteItemRemoveOKADText;
	public EasyMotion2D.Sprite SpriteItemAlreadyTheBestText;
	public EasyMotion2D.Sprite SpriteIAPGem1Text;
	public EasyMotion2D.Sprite SpriteIAPGem2Text;
	public EasyMotion2D.Sprite SpriteIAPGem3Text;
	public EasyMotion2D.Sprite SpriteIAPGem4Text;
	public EasyMotion2D.Sprite SpriteIAPGem5Text;
	public EasyMotion2D.Sprite SpriteIAPGem6Text;
	
	
	/// <summary>
	/// Placed in a preview slot to blank it, for example "root2" for every single-sprite entry.
	/// </summary>
	public EasyMotion2D.Sprite NoneSprite;

	/// <summary>
	/// Name of the selected shop entry, written by ChangeOnSellItem and read by Invoke_Buy, so Buy
	/// always acts on the last selection. The initial empty string matches no Invoke_Buy branch, so
	/// Buy does nothing until something is selected.
	/// </summary>
	public string m_CurrentChooseItemName = string.Empty;
	
	/// <summary>
	/// Shows the owned count of the selected stackable item; other entries clear it.
	/// </summary>
	public EasyMotion2D.BitmapFontTextRenderer OnSellItemText;
	/// <summary>
	/// Price labels, filled in Start and rewritten after each purchase of the matching item so they
	/// show the next price.
	/// </summary>
	public EasyMotion2D.BitmapFontTextRenderer ItemBombPrice;
	public EasyMotion2D.BitmapFontTextRenderer ItemAwakePrice;
	public EasyMotion2D.BitmapFontTextRenderer ItemIcePrice;
	public EasyMotion2D.BitmapFontTextRenderer ItemScarecrowPrice;
	public EasyMotion2D.BitmapFontTextRenderer ItemVaccinePrice;
	public EasyMotion2D.BitmapFontTextRenderer ItemWindPrice;
	public EasyMotion2D.SpriteRenderer FingerRenderer;
	/// <summary>
	/// Hidden by PurchaseFail and PurchaseCancel.
	/// </summary>
	public GameObject  m_IAPMask;
	public GameObject panelUIController;

	/// <summary>
	/// Set in Awake, so it points at the most recently awakened instance.
	/// </summary>
	public static ShopUIController m_pIns;

	/// <summary>
	/// The billing events are static, so these subscriptions are not tied to this object's
	/// lifetime; OnDestroy removes them so callbacks stop reaching a destroyed controller.
	/// </summary>
	void Awake(){
		m_pIns = this;
		IABAndroidManager.purchaseSucceededEvent += OnPurchaseSucceeded;
		IABAndroidManager.purchaseFailedEvent += OnPurchaseFailed;
	}

	void OnDestroy(){
		IABAndroidManager.purchaseSucceededEvent -= OnPurchaseSucceeded;
		IABAndroidManager.purchaseFailedEvent -= OnPurchaseFailed;
	}

	/// <summary>
	/// Both adapters drop developerPayload; only productId decides which pack is credited.
	/// </summary>
	void OnPurchaseSucceeded(string productId, string developerPayload){
		GooglePurchaseSuccess(productId);
	}

	void OnPurchaseFailed(string productId, string developerPayload){
		GooglePurchaseFailed();
	}
	
	// Use this for initialization
	public void Start () {
	
		// Caches components used by the rest of the class; Invoke_Buy, BuyGold, BuyGem and the
		// success handlers call ChasherAnimation without a null check, so they rely on this having
		// run.
		OnSellItemRenderer = OnSellItem.GetComponent<EasyMotion2D.SpriteRenderer>();
		ChasherAnimation = ChasherAnim.GetComponent<EasyMotion2D.SpriteAnimation>();
		DialogRenderer = SellDialog.GetComponent<EasyMotion2D.SpriteRenderer>();
		statusBarInfo = statusBar.GetComponent<StatusTopBarControler>();
		
		// Each label shows the price of the next unit given the count already owned; the vaccine
		// uses its own flat formula.
		int tempPrice = GetConvertPrice(Common.Price_Bomb,GameRunningData.m_pIns.ItemBombNum);
		ItemBombPrice.text = "" + tempPrice;
		tempPrice = GetConvertPrice(Common.Price_Ice,GameRunningData.m_pIns.ItemIceNum);
		ItemIcePrice.text = "" + tempPrice;
		tempPrice = GetConvertPrice(Common.Price_Awake,GameRunningData.m_pIns.ItemAwakeNum);
		ItemAwakePrice.text = "" + tempPrice;
		tempPrice = GetConvertPrice(Common.Price_Scarecrow,GameRunningData.m_pIns.ItemScarecrowNum);
		ItemScarecrowPrice.text = "" + tempPrice;
		tempPrice = GetConvertPriceVaccine(Common.Price_Vaccine,GameRunningData.m_pIns.ItemVaccineNum);
		ItemVaccinePrice.text = "" + tempPrice;
		tempPrice = GetConvertPrice(Common.Price_Wind,GameRunningData.m_pIns.ItemWindNum);
		ItemWindPrice.text = "" + tempPrice;
		OnSellItemText.text = string.Empty;
		// Blanks both preview slots so nothing is shown until an entry is chosen.
		changeEquipment("root1",NoneSprite);
		changeEquipment("root2",NoneSprite);
	}

	/// <summary>
	/// Builds a one-entry parameter map with the number turned into a string, e.g. ("GetCoinStart",
	/// "Coin", n) logs event GetCoinStart with Coin = n.
	/// </summary>
	void FlurryIAB(string eventName, string mapKey, int mapValue) {
		Dictionary<string, string> Parameters = new Dictionary<string, string>();
		Parameters.Add(mapKey, mapValue.ToString());
		FlurryAndroid.logEvent(eventName, Parameters);
	}

	/// <summary>
	/// Base price plus one twelfth of it per owned unit (integer division), then raised 5% per
	/// owned unit and capped at 999. Example: originPrice 100, kNum 1 gives 100/12 = 8, so 108,
	/// times 105 is 11340, divided by 100 is 113. With kNum 0 the base price is returned unchanged.
	/// </summary>
	private int GetConvertPrice(int originPrice,int kNum){
		int currentPrice = ((originPrice + originPrice / 12 * kNum) * (100 + kNum*5))/100;
		if(currentPrice > 999){
			currentPrice = 999;
		}
		return currentPrice;
	}
	/// <summary>
	/// Rises by exactly one per owned unit, e.g. base 10 with 3 owned costs 13; capped at 999.
	/// </summary>
	private int GetConvertPriceVaccine(int originPrice,int kNum){
		int currentPrice = (originPrice + kNum);
		if(currentPrice > 999){
			currentPrice = 999;
		}
		return currentPrice;
	}
	/// <summary>
	/// Time.time when BuyGold or BuyGem started a billing request; Update measures the timeout from
	/// it.
	/// </summary>
	private float timeCurrentPurchase; //上次点击购买的时间
	/// <summary>
	/// True means no billing request is pending. BuyGold and BuyGem set it false; success, failure,
	/// the timeout and the non-billing path set it back to true.
	/// </summary>
	private bool isTimeOutPurchase = true;
	// Update is called once per frame
	void Update () {
		// Runs before the early return so the balance display refreshes every frame, pending
		// purchase or not.
		statusBarInfo.DisplayMoney();
		if (isTimeOutPurchase)
		{
			return;
		}
		// Once Common.timeRatePurchase seconds have passed, the flag flips to true, so
		// GooglePurchaseTimeOut fires once per pending request and later frames leave at the top.
		if (Time.time > (timeCurrentPurchase + Common.timeRatePurchase))
		{
			isTimeOutPurchase = true;
		}

		if (isTimeOutPurchase)
		{
			GooglePurchaseTimeOut();
		}
	}
	
	
	/// <summary>
	/// Chain of exact string matches. Each branch sets the two preview slots, the dialog and the
	/// count text. A name with no branch only records the selection and shows the finger sprite,
	/// leaving the old preview in place.
	/// </summary>
	public void ChangeOnSellItem(string name){
		FingerRenderer.enabled = true;
		m_CurrentChooseItemName = name;
		if	(name == "ZombieBomb")
		{
			changeEquipment("root1",SpriteItemBomb);
			changeEquipment("root2",NoneSprite);
			changeDialog(SpriteItemBombText);

			// Shows how many are owned before buying; Invoke_Buy rewrites this after a purchase.
			OnSellItemText.text = string.Empty + GameRunningData.m_pIns.ItemBombNum;
		}
		else if	(name == "ZombieIce") 
		{
			changeEquipment("root1",SpriteItemIce);
			changeEquipment("root2",NoneSprite);
			changeDialog(SpriteItemIceText);
			
			OnSellItemText.text = string.Empty + GameRunningData.m_pIns.ItemIceNum;
		}
		else if	(name == "ZombieAwake")
		{
			changeEquipment("root1",SpriteItemAwake);
			changeEquipment("root2",NoneSprite);
			changeDialog(SpriteItemAwakeText);
			
			OnSellItemText.text = string.Empty + GameRunningData.m_pIns.ItemAwakeNum;
		}
		else if	(name == "ZombieChest")
		{
			// Entries with no stackable count (chest, launchers, fences, remove-AD, packs) clear
			// the count text instead.
			OnSellItemText.text = string.Empty;
			changeDialog(SpriteItemChestText);
			changeEquipment("root1",SpriteItemChest);
			changeEquipment("root2",NoneSprite);
		}
		else if	(name == "ZombieScarecrow")
		{
			OnSellItemText.text = string.Empty + GameRunningData.m_pIns.ItemScarecrowNum;
			changeEquipment("root1",SpriteItemScarecrow);
			changeEquipment("root2",NoneSprite);
			changeDialog(SpriteItemScarecrowText);
		}
		else if	(name == "ZombieVaccine")
		{		OnSellItemText.text = string.Empty + GameRunningData.m_pIns.ItemVaccineNum;
			changeEquipment("root1",SpriteItemVaccine);
			changeEquipment("root2",NoneSprite);
			changeDialog(SpriteItemVaccineText);
		}
		else if	(name == "ZombieWind")
		{
			OnSellItemText.text = string.Empty + GameRunningData.m_pIns.ItemWindNum;
			changeEquipment("root1",SpriteItemWind);
			changeEquipment("root2",NoneSprite);
			changeDialog(SpriteItemWindText);
		}
		else if (name == "Launcher")
		{
			OnSellItemText.text = string.Empty;
			changeEquipment("root1",SpriteItemLauncherCrystal);
			changeEquipment("root2",SpriteItemLauncherCrystal2);
			changeDialog(SpriteItemLauncherCrystalText);
		}
		else if (name == "Launcher2")
		{
			OnSellItemText.text = string.Empty;
			changeEquipment("root1",SpriteItemLauncherGold);
			changeEquipment("root2",SpriteItemLauncherGold2);
			changeDialog(SpriteItemLauncherGoldText);
		}
		else if (name == "ZombieRemoveAD")
		{
			OnSellItemText.text = string.Empty;
			changeEquipment("root1",SpriteItemRemoveAD);
			changeEquipment("root2",NoneSprite);
			changeDialog(SpriteItemRemoveADText);
		}
		else if (name == "ZombieFence1")
		{
			OnSellItemText.text = string.Empty;
			changeEquipment("root1",SpriteItemSuperFence);
			changeEquipment("root2",NoneSprite);
			changeDialog(SpriteItemSuperFenceText);
		}
		else if (name == "ZombieFence2")
		{
			OnSellItemText.text = string.Empty;
			changeEquipment("root1",SpriteItemMagicFence);
			changeEquipment("root2",NoneSprite);
			changeDialog(SpriteItemMagicFenceText);
		}
		else if (name == "Gold1")
		{
			OnSellItemText.text = string.Empty;
			changeEquipment("root1",SpriteIAPGem1);
			changeEquipment("root2",NoneSprite);	
			changeDialog(SpriteIAPGem1Text);
		}
		else if (name == "Gold2")
		{
			OnSellItemText.text = string.Empty;
			changeEquipment("root1",SpriteIAPGem2);
			changeEquipment("root2",NoneSprite);	
			changeDialog(SpriteIAPGem2Text);
		}
		else if (name == "Gold3")
		{
			OnSellItemText.text = string.Empty;
			changeEquipment("root1",SpriteIAPGem3);
			changeEquipment("root2",NoneSprite);
			changeDialog(SpriteIAPGem3Text);
		}
		else if (name == "NewGem1")
		{
			OnSellItemText.text = string.Empty;
			changeEquipment("root1",SpriteIAPGem4);
			changeEquipment("root2",NoneSprite);	
			changeDialog(SpriteIAPGem4Text);
			
		}
		else if (name == "NewGem2")
		{
			OnSellItemText.text = string.Empty;
			changeEquipment("root1",SpriteIAPGem5);
			changeEquipment("root2",NoneSprite);	
			changeDialog(SpriteIAPGem5Text);
		}
		else if (name == "NewGem3")
		{
			OnSellItemText.text = string.Empty;
			changeEquipment("root1",SpriteIAPGem6);
			changeEquipment("root2",NoneSprite);	
			changeDialog(SpriteIAPGem6Text);
		}
		else if (name == "None")
		{
			// "None" clears the text and both slots but leaves whatever dialog is currently shown.
			if(OnSellItemText.text != null){
				OnSellItemText.text = string.Empty;
			}
			changeEquipment("root1",NoneSprite);	
			changeEquipment("root2",NoneSprite);	
		}
	}
	
	public void AnimationAllStop(){
		// Null until Start has cached it, so this guard makes the call harmless before Start.
		if(ChasherAnimation != null){
			ChasherAnimation.StopAll();
		}
	}
	
	public void ChangeDefaultDialog(){
		changeDialog(defaultDialog);
	}

	public void ChangeMaxDialog(){
		// Reuses the dialog that selecting "Gold3" shows; ChangeMaxGemDialog likewise reuses the
		// "NewGem3" dialog.
		changeDialog(SpriteIAPGem3Text);
	}

	public void ChangeMaxGemDialog(){
		changeDialog(SpriteIAPGem6Text);
	}

	void FlurryCheckPurchase(string ItemName){ //购买的东西
		// No purchase event is logged while GameRunningData.m_pIns.m_bTeachStopGame is true.
		if (GameRunningData.m_pIns.m_bTeachStopGame)
		{
			return;
		}

		if(ItemName != null){
			Dictionary<string, string> Parameters = new Dictionary<string, string>();
			Parameters.Add("Item", ItemName);
			FlurryAndroid.logEvent("PurchaseMadeShop",Parameters);
		}
	}

	void FlurryPurchaseIAPStart(string iapName){
		if(iapName != null){
			Dictionary<string, string> Parameters = new Dictionary<string, string>();
			Parameters.Add("IAP", iapName);
			FlurryAndroid.logEvent("PurchaseMadeIAPStart",Parameters);
		}
	}
	

	/// <summary>
	/// Dispatches on the selected name. Bomb, ice, awake and scarecrow are paid in coins; chest,
	/// vaccine, wind, launcher, fence and remove-AD in gems. Coin and gem packs hand off to BuyGold
	/// or BuyGem. On a shortfall the branch shows a not-enough dialog and then calls NoEnoughGold
	/// or NoEnoughGem.
	/// </summary>
	public void Invoke_Buy(){
		// Copied up front because the launcher and fence branches call ChangeOnSellItem, which
		// rewrites m_CurrentChooseItemName; the analytics call still logs the entry that was
		// actually bought.
		string OnsellItemName = m_CurrentChooseItemName;
		if(OnsellItemName == "ZombieBomb"){
			int tempPrice = GetConvertPrice(Common.Price_Bomb,GameRunningData.m_pIns.ItemBombNum);
		  	// Uses >=, so an exact balance is enough and the balance here never drops below zero.
		  	if(GameRunningData.m_pIns.m_GlobleMoney >= tempPrice){
				GameRunningData.m_pIns.m_GlobleMoney =  GameRunningData.m_pIns.m_GlobleMoney - tempPrice;
				GameRunningData.m_pIns.ItemBombNum += 1;
				GameRunningData.m_pIns.m_bActived_Item_Bomb = true;
				OnSellItemText.text = string.Empty + GameRunningData.m_pIns.ItemBombNum;
				// Recomputed with the new count so the label shows the next price; e.g. going from
				// 0 to 1 owned moves base 100 to 113.
				tempPrice = GetConvertPrice(Common.Price_Bomb,GameRunningData.m_pIns.ItemBombNum);
				ItemBombPrice.text = "" + tempPrice;
				ChasherAnimation.StopAll();
				ChasherAnimation.Play("UseGold");
				SoundController.m_pIns.PlaySoundByName("YX002");


				FlurryCheckPurchase (OnsellItemName);
			}
			else{
				// NoEnoughGold then calls ChangeOnSellItem("Gold3"), which replaces this dialog
				// with the Gold3 dialog and switches the selection, so the next Buy tap starts
				// that coin pack purchase.
				changeDialog(SpriteNotEnoughCoinText);
				NoEnoughGold();
			}
		}
		else if(OnsellItemName == "ZombieIce")
		{
			int tempPrice = GetConvertPrice(Common.Price_Ice,GameRunningData.m_pIns.ItemIceNum);
		    if(GameRunningData.m_pIns.m_GlobleMoney >= tempPrice){
				GameRunningData.m_pIns.m_GlobleMoney =  GameRunningData.m_pIns.m_GlobleMoney - tempPrice;
				GameRunningData.m_pIns.ItemIceNum += 1;
				GameRunningData.m_pIns.m_bActived_Item_Ice = true;
				OnSellItemText.text = string.Empty + GameRunningData.m_pIns.ItemIceNum;
				tempPrice = GetConvertPrice(Common.Price_Ice,GameRunningData.m_pIns.ItemIceNum);
				ItemIcePrice.text = "" + tempPrice;
				ChasherAnimation.StopAll();
				ChasherAnimation.Play("UseGold");
				SoundController.m_pIns.PlaySoundByName("YX002");
				
		      	FlurryCheckPurchase (OnsellItemName);
				
				// 过新手引导
				if (	GameRunningData.m_pIns.m_CurrentSelectLevel == 3 && 
				    	! GameRunningData.m_pIns.m_bUnlock_NPC_TEACH_7 && 
				   		GameRunningData.m_pIns.ItemIceNum > 1 )
				{
					// Tutorial step, reached only on level 3 while m_bUnlock_NPC_TEACH_7 is false
					// and more than one is owned after this purchase; the index is set before
					// TeachItemMenu reads it.
					TeachManager.m_pIns.iItemIndex = 4;
					TeachManager.m_pIns.TeachItemMenu();
				}
		    }
			else{
				changeDialog(SpriteNotEnoughCoinText);
				NoEnoughGold();
			}
		}
		else if(OnsellItemName == "ZombieAwake")
		{
			int tempPrice = GetConvertPrice(Common.Price_Awake,GameRunningData.m_pIns.ItemAwakeNum);
		    if(GameRunningData.m_pIns.m_GlobleMoney >= tempPrice ){
				GameRunningData.m_pIns.m_GlobleMoney =  GameRunningData.m_pIns.m_GlobleMoney - tempPrice;
				GameRunningData.m_pIns.ItemAwakeNum += 1;
				GameRunningData.m_pIns.m_bActived_Item_Awake = true;
				OnSellItemText.text = string.Empty + GameRunningData.m_pIns.ItemAwakeNum;
				tempPrice = GetConvertPrice(Common.Price_Awake,GameRunningData.m_pIns.ItemAwakeNum);
				ItemAwakePrice.text ="" + tempPrice;
				ChasherAnimation.StopAll();
				ChasherAnimation.Play("UseGold");
		      	FlurryCheckPurchase (OnsellItemName);
				SoundController.m_pIns.PlaySoundByName("YX002");
				
			}
			else{
				changeDialog(SpriteNotEnoughCoinText);
				NoEnoughGold();
			}
			
		}
		else if(OnsellItemName == "ZombieChest")
		{
		   // Fixed exchange of Common.Price_GemToGold gems for 2000 coins; no count is kept and
		   // the price never changes.
		   if(GameRunningData.m_pIns.m_GlobleGem >= Common.Price_GemToGold ){
				GameRunningData.m_pIns.m_GlobleGem =  GameRunningData.m_pIns.m_GlobleGem -Common.Price_GemToGold;
				GameRunningData.m_pIns.m_GlobleMoney += 2000;
				OnSellItemText.text = string.Empty;
				ChasherAnimation.StopAll();
				ChasherAnimation.Play("UseGem");
			  FlurryCheckPurchase (OnsellItemName);
				SoundController.m_pIns.PlaySoundByName("YX002");
				
			}
			else{
				changeDialog(SpriteNotEnoughGemText);
				NoEnoughGem();
			}
		}
		else if(OnsellItemName == "ZombieScarecrow")
		{
		    int tempPrice = GetConvertPrice(Common.Price_Scarecrow,GameRunningData.m_pIns.ItemScarecrowNum);
		    if(GameRunningData.m_pIns.m_GlobleMoney >= tempPrice){
				GameRunningData.m_pIns.m_GlobleMoney =  GameRunningData.m_pIns.m_GlobleMoney - tempPrice;
				GameRunningData.m_pIns.ItemScarecrowNum += 1;
				GameRunningData.m_pIns.m_bActived_Item_Scarecrow = true;
				OnSellItemText.text = string.Empty + GameRunningData.m_pIns.ItemScarecrowNum;
                tempPrice = GetConvertPrice(Common.Price_Scarecrow,GameRunningData.m_pIns.ItemScarecrowNum);
				ItemScarecrowPrice.text = "" + tempPrice;
				ChasherAnimation.StopAll();
				ChasherAnimation.Play("UseGold");
		      	FlurryCheckPurchase (OnsellItemName);
				SoundController.m_pIns.PlaySoundByName("YX002");
				
		    }
			else{
				changeDialog(SpriteNotEnoughCoinText);
				NoEnoughGold();
			}
		}
		else if(OnsellItemName == "ZombieVaccine")
		{
		    // Priced by the flat vaccine formula and paid from the gem balance.
		    int tempPrice = GetConvertPriceVaccine(Common.Price_Vaccine,GameRunningData.m_pIns.ItemVaccineNum);
			
			if(GameRunningData.m_pIns.m_GlobleGem >= tempPrice ){
				GameRunningData.m_pIns.m_GlobleGem =  GameRunningData.m_pIns.m_GlobleGem - tempPrice;
				GameRunningData.m_pIns.ItemVaccineNum += 1;
				GameRunningData.m_pIns.m_bActived_Item_Vaccine = true;
				OnSellItemText.text = string.Empty + GameRunningData.m_pIns.ItemVaccineNum;
				tempPrice = GetConvertPriceVaccine(Common.Price_Vaccine,GameRunningData.m_pIns.ItemVaccineNum);
				ChasherAnimation.StopAll();
				ChasherAnimation.Play("UseGem");
				ItemVaccinePrice.text = "" + tempPrice;
				FlurryCheckPurchase (OnsellItemName);
				SoundController.m_pIns.PlaySoundByName("YX002");
				
				// 过新手引导
				if (	GameRunningData.m_pIns.m_CurrentSelectLevel == 3 && 
				    	! GameRunningData.m_pIns.m_bUnlock_NPC_TEACH_7 && 
				   		GameRunningData.m_pIns.ItemVaccineNum > 1 )
				{
				    TeachManager.m_pIns.iItemIndex = 6;
					TeachManager.m_pIns.TeachItemMenu();
				}
		    }
			else{
				changeDialog(SpriteNotEnoughGemText);
				NoEnoughGem();
			}
		}
		else if(OnsellItemName == "ZombieWind")
		{
		    // Priced by the same growing formula as the coin items, but deducted from gems.
		    int tempPrice = GetConvertPrice(Common.Price_Wind,GameRunningData.m_pIns.ItemWindNum);
			if(GameRunningData.m_pIns.m_GlobleGem >= tempPrice ){
				GameRunningData.m_pIns.m_GlobleGem =  GameRunningData.m_pIns.m_GlobleGem - tempPrice;
				GameRunningData.m_pIns.ItemWindNum += 1;
				GameRunningData.m_pIns.m_bActived_Item_Wind = true;
				OnSellItemText.text = string.Empty + GameRunningData.m_pIns.ItemWindNum;
				tempPrice = GetConvertPrice(Common.Price_Wind,GameRunningData.m_pIns.ItemWindNum);
				ItemWindPrice.text = "" + tempPrice;
				ChasherAnimation.StopAll();
				ChasherAnimation.Play("UseGem");
				FlurryCheckPurchase (OnsellItemName);
				SoundController.m_pIns.PlaySoundByName("YX002");
				
			
				// 过新手引导
				if (	GameRunningData.m_pIns.m_CurrentSelectLevel == 3 && 
				    	! GameRunningData.m_pIns.m_bUnlock_NPC_TEACH_7 && 
				   		GameRunningData.m_pIns.ItemWindNum > 1 )
				{
				    TeachManager.m_pIns.iItemIndex = 2;
					TeachManager.m_pIns.TeachItemMenu();
				}
			}
			else{
				changeDialog(SpriteNotEnoughGemText);
				NoEnoughGem();
			}
	   }
		else if(OnsellItemName == "Launcher")
		{
			// Launcher tiers go 1 to 2 here and 2 to 3 under "Launcher2". Any tier other than 1
			// returns without a dialog or charge.
			if(GameRunningData.m_pIns.m_LauncherType != 1){
				return;
			}
		    if(GameRunningData.m_pIns.m_GlobleGem >= Common.Price_Launcher1){
				GameRunningData.m_pIns.m_GlobleGem =  GameRunningData.m_pIns.m_GlobleGem - Common.Price_Launcher1;
				GameRunningData.m_pIns.m_LauncherType = 2;
				GameRunningData.m_pIns.m_bActived_Launcher = true;
				OnSellItemText.text = string.Empty;
				ChasherAnimation.StopAll();
				ChasherAnimation.Play("UseGem");
				// Retargets the shop tile to "Launcher2" and switches its animation, so tapping
				// the tile now selects the next tier; ChangeOnSellItem also makes "Launcher2" the
				// current selection.
				ShopItemLaucher LauncherScript = LauncherItem.GetComponent<ShopItemLaucher>();
				LauncherScript.OnsellItemName = "Launcher2";
				EasyMotion2D.SpriteAnimation LauncherAnim = LauncherItem.GetComponent<EasyMotion2D.SpriteAnimation>();
				LauncherAnim.StopAll();
				LauncherAnim.Play("Launcher2Selling");
				ChangeOnSellItem("Launcher2");
				FlurryCheckPurchase (OnsellItemName);
				SoundController.m_pIns.PlaySoundByName("YX002");
				
		    }
			else{
				changeDialog(SpriteNotEnoughGemText);
				NoEnoughGem();
			}
		}
		else if(OnsellItemName == "Launcher2")
		{
		    
			// Tier 3 is the highest; the already-best dialog shows and nothing is charged.
			if(GameRunningData.m_pIns.m_LauncherType == 3){
				changeDialog(SpriteItemAlreadyTheBestText);
				return;
			}
			if(GameRunningData.m_pIns.m_GlobleGem >= Common.Price_Launcher2){
				GameRunningData.m_pIns.m_GlobleGem =  GameRunningData.m_pIns.m_GlobleGem - Common.Price_Launcher2;
				GameRunningData.m_pIns.m_LauncherType = 3;
				OnSellItemText.text = string.Empty;
				ChasherAnimation.StopAll();
				ChasherAnimation.Play("UseGem");
				ShopItemLaucher LauncherScript = LauncherItem.GetComponent<ShopItemLaucher>();
				LauncherScript.OnsellItemName = "LauncherBlank";
				EasyMotion2D.SpriteAnimation LauncherAnim = LauncherItem.GetComponent<EasyMotion2D.SpriteAnimation>();
				LauncherAnim.StopAll();
				LauncherAnim.Play("LauncherBlankSelling");
				// ChangeOnSellItem sets the gold launcher dialog, so the already-best dialog is
				// set after it to be the one left showing.
				ChangeOnSellItem("Launcher2");
		      	FlurryCheckPurchase (OnsellItemName);
				SoundController.m_pIns.PlaySoundByName("YX002");
				changeDialog(SpriteItemAlreadyTheBestText);
		    }
			else{
				changeDialog(SpriteNotEnoughGemText);
				NoEnoughGem();
			}
		}
		else if(OnsellItemName == "ZombieFence1")
		{
			// Fence tiers mirror the launcher: 1 to 2 here, 2 to 3 under "ZombieFence2", with the
			// tile retargeted at each step.
			if(GameRunningData.m_pIns.m_FenceType != 1){
				return;
			}
		    if(GameRunningData.m_pIns.m_GlobleGem >= Common.Price_Fence1){
				GameRunningData.m_pIns.m_GlobleGem =  GameRunningData.m_pIns.m_GlobleGem - Common.Price_Fence1;
				GameRunningData.m_pIns.m_FenceType = 2;
				OnSellItemText.text = string.Empty;
				ChasherAnimation.StopAll();
				ChasherAnimation.Play("UseGem");
				ShopItemFence FenceScript = FenceItem.GetComponent<ShopItemFence>();
				FenceScript.OnsellItemName = "ZombieFence2";
				EasyMotion2D.SpriteAnimation FenceAnim = FenceItem.GetComponent<EasyMotion2D.SpriteAnimation>();
				FenceAnim.StopAll();
				FenceAnim.Play("ZombieFence2Selling");
				ChangeOnSellItem("ZombieFence2");
		      	FlurryCheckPurchase (OnsellItemName);
				SoundController.m_pIns.PlaySoundByName("YX002");
				
		    }
			else{
				changeDialog(SpriteNotEnoughGemText);
				NoEnoughGem();
			}
		}
		else if(OnsellItemName == "ZombieFence2")
		{
		    
			// Tier 3 is the highest; the already-best dialog shows and nothing is charged.
			if(GameRunningData.m_pIns.m_FenceType == 3){
				changeDialog(SpriteItemAlreadyTheBestText);
				return;
			}
			if(GameRunningData.m_pIns.m_GlobleGem >= Common.Price_Fence2){
				GameRunningData.m_pIns.m_GlobleGem =  GameRunningData.m_pIns.m_GlobleGem - Common.Price_Fence2;
				GameRunningData.m_pIns.m_FenceType = 3;
				OnSellItemText.text = string.Empty;
				ChasherAnimation.StopAll();
				ChasherAnimation.Play("UseGem");
				ShopItemFence FenceScript = FenceItem.GetComponent<ShopItemFence>();
				FenceScript.OnsellItemName = "ZombieFenceBlank";
				EasyMotion2D.SpriteAnimation FenceAnim = FenceItem.GetComponent<EasyMotion2D.SpriteAnimation>();
				FenceAnim.StopAll();
				FenceAnim.Play("ZombieFenceBlankSelling");
				// Same ordering as the launcher: the already-best dialog is set after
				// ChangeOnSellItem so it stays visible.
				ChangeOnSellItem("ZombieFence2");
		      	FlurryCheckPurchase (OnsellItemName);
				SoundController.m_pIns.PlaySoundByName("YX002");
				changeDialog(SpriteItemAlreadyTheBestText);
		    }
			else{
				changeDialog(SpriteNotEnoughGemText);
				NoEnoughGem();
			}
		}
		else if(OnsellItemName == "ZombieRemoveAD")
		{
		    // One-time purchase; once m_AlreadyRemoveAD is true only the confirmation dialog
		    // appears.
		    if(GameRunningData.m_pIns.m_AlreadyRemoveAD){
				changeDialog(SpriteItemRemoveOKADText);
				return;
			}
			if(GameRunningData.m_pIns.m_GlobleGem >= Common.Price_RemoveAD){
				GameRunningData.m_pIns.m_GlobleGem =  GameRunningData.m_pIns.m_GlobleGem - Common.Price_RemoveAD;
				GameRunningData.m_pIns.m_AlreadyRemoveAD = true;
				OnSellItemText.text = string.Empty;
				ChasherAnimation.StopAll();
				ChasherAnimation.Play("UseGem");
				// The tile is switched to a blank entry name and animation after purchase.
				ShopItem RemoveADScript = RemoveADItem.GetComponent<ShopItem>();
				RemoveADScript.OnsellItemName = "ZombieRemoveADBlank";
				EasyMotion2D.SpriteAnimation RemoveADAnim = RemoveADItem.GetComponent<EasyMotion2D.SpriteAnimation>();
				RemoveADAnim.StopAll();
				RemoveADAnim.Play("ZombieRemoveADBlankSelling");
		      	FlurryCheckPurchase (OnsellItemName);
				SoundController.m_pIns.PlaySoundByName("YX002");
				changeDialog(SpriteItemRemoveOKADText);
		    }
			else{
				changeDialog(SpriteNotEnoughGemText);
				NoEnoughGem();
			}
		}
		else if(OnsellItemName == "Gold1")
		{
			// Indices 0 to 2 are coin packs and 3 to 5 gem packs; the same index selects the
			// product key in Common.ANDROID_GOOGLE_PLAY_BUYCOIN_AND_GMO_KEY and the amount in
			// Common.BUY_COIN_AND_GEM_NUMBER.
			m_buyIndex = 0;
			BuyGold(m_buyIndex);
		}
		else if(OnsellItemName == "Gold2")
		{
		    m_buyIndex = 1;
			BuyGold(m_buyIndex);
		}
		else if(OnsellItemName == "Gold3")
		{
		    m_buyIndex = 2;
			BuyGold(m_buyIndex);
		}
		else if(OnsellItemName == "NewGem1")
		{
		    m_buyIndex = 3;
			BuyGem(m_buyIndex);
		}
		else if(OnsellItemName == "NewGem2")
		{
		    m_buyIndex = 4;
			BuyGem(m_buyIndex);
		}
		else if(OnsellItemName == "NewGem3")
		{
		    m_buyIndex = 5;
			BuyGem(m_buyIndex);
		}
	}
	
	/// <summary>
	/// Last pack index requested, set by Invoke_Buy just before BuyGold or BuyGem.
	/// </summary>
	public int m_buyIndex;
	
	//购买金币
	public void BuyGold(int buyIndex)
	{
		// Marks a request pending and starts the timeout clock. A sleepTimeout of -1 is Unity's
		// SleepTimeout.NeverSleep, keeping the screen on during checkout.
		isTimeOutPurchase = false;
		timeCurrentPurchase = Time.time;
		Screen.sleepTimeout = -1;

		// With billing on, a buying panel opens in the survive-mode or normal UI controller, the
		// start is logged, and the product is requested; coins arrive only in
		// GooglePurchaseSuccess. Otherwise the amount is credited at once and the pending flag is
		// cleared again so Update never reports a timeout.
		if (IABAndroidManager.m_pIns.m_bOpenIABPlugin)
		{
			if (NPCManager.m_pInstance.m_IsSurviveMode)
			{
				SurviveUIController.usingIn.Invoke_BuyingPanel();
			}
			else
			{
				GameUIController.usingIn.Invoke_BuyingPanel();
			}
			FlurryIAB("GetCoinStart", "Coin", Common.BUY_COIN_AND_GEM_NUMBER[buyIndex]);
			IABAndroid.purchaseProduct(Common.ANDROID_GOOGLE_PLAY_BUYCOIN_AND_GMO_KEY[buyIndex]);
		}
		else
		{
			isTimeOutPurchase = true;
			GameRunningData.m_pIns.m_GlobleMoney =  GameRunningData.m_pIns.m_GlobleMoney + Common.BUY_COIN_AND_GEM_NUMBER[buyIndex];
			ChasherAnimation.StopAll();
			ChasherAnimation.Play("UseGold");
			SoundController.m_pIns.PlaySoundByName("YX002");
		}
	}
	
	//购买钻石
	public void BuyGem(int buyIndex)
	{	
		// Same flow as BuyGold but logs GetGemStart and, without billing, credits gems.
		isTimeOutPurchase = false;
		timeCurrentPurchase = Time.time;
		Screen.sleepTimeout = -1;

		if (IABAndroidManager.m_pIns.m_bOpenIABPlugin)
		{
			if (NPCManager.m_pInstance.m_IsSurviveMode)
			{
				SurviveUIController.usingIn.Invoke_BuyingPanel();
			}
			else
			{
				GameUIController.usingIn.Invoke_BuyingPanel();
			}
			FlurryIAB("GetGemStart", "Gem", Common.BUY_COIN_AND_GEM_NUMBER[buyIndex]);
			IABAndroid.purchaseProduct(Common.ANDROID_GOOGLE_PLAY_BUYCOIN_AND_GMO_KEY[buyIndex]);
		}
		else
		{
			isTimeOutPurchase = true;
			GameRunningData.m_pIns.m_GlobleGem = GameRunningData.m_pIns.m_GlobleGem + Common.BUY_COIN_AND_GEM_NUMBER[buyIndex];
			ChasherAnimation.StopAll();
			ChasherAnimation.Play("UseGem");
			SoundController.m_pIns.PlaySoundByName("YX002");
		}
		
	}
	//支付成功的回调
	public void GooglePurchaseSuccess(string productId)
	{ 
		//判断购买成功的是哪一项
		if (productId == Common.ANDROID_GOOGLE_PLAY_BUYCOIN_AND_GMO_KEY[0])
		{
			// productId is compared with the six keys in order; the first three credit coins and
			// the last three gems. An id that matches none credits nothing, yet the code below
			// still clears the pending flag and shows the success panel.
			BuyGoldSuccess(0);
		}
		else if(productId == Common.ANDROID_GOOGLE_PLAY_BUYCOIN_AND_GMO_KEY[1])
		{
			BuyGoldSuccess(1);
		}
		else if(productId == Common.ANDROID_GOOGLE_PLAY_BUYCOIN_AND_GMO_KEY[2])
		{
			BuyGoldSuccess(2);
		}
		else if(productId == Common.ANDROID_GOOGLE_PLAY_BUYCOIN_AND_GMO_KEY[3])
		{
			BuyGemSuccess(3);
		}
		else if(productId == Common.ANDROID_GOOGLE_PLAY_BUYCOIN_AND_GMO_KEY[4])
		{
			BuyGemSuccess(4);
		}
		else if(productId == Common.ANDROID_GOOGLE_PLAY_BUYCOIN_AND_GMO_KEY[5])
		{
			BuyGemSuccess(5);
		}
		// Clearing the pending flag stops Update from reporting a timeout after this success.
		isTimeOutPurchase = true;
		if (NPCManager.m_pInstance.m_IsSurviveMode)
		{
			SurviveUIController.usingIn.Invoke_BuyingPanelSuccess();
		}
		else
		{
			GameUIController.usingIn.Invoke_BuyingPanelSuccess();
		}
	}

	public void GooglePurchaseFailed()
	{ 
		// Clears the pending flag and shows the failed panel; no balance changes.
		isTimeOutPurchase = true;
		if (NPCManager.m_pInstance.m_IsSurviveMode)
		{
			SurviveUIController.usingIn.Invoke_BuyingPanelFailed();
		}
		else
		{
			GameUIController.usingIn.Invoke_BuyingPanelFailed();
		}
	}

	public void GooglePurchaseTimeOut()
	{
		// Called once from Update after the pending flag has already been reset. A success event
		// arriving later still reaches GooglePurchaseSuccess and credits the pack.
		if (NPCManager.m_pInstance.m_IsSurviveMode)
		{
			SurviveUIController.usingIn.Invoke_BuyingPanelTimeOut();
		}
		else
		{
			GameUIController.usingIn.Invoke_BuyingPanelTimeOut();
			
		}
	}




	//购买金币成功
	public void BuyGoldSuccess(int PurchaseIndex)
	{	
		// Credits the coin amount for the index, logs it, and schedules FirstBuy half a second
		// later if no purchase has succeeded before; the profile is saved so the credit persists.
		ChasherAnimation.StopAll();
		ChasherAnimation.Play("UseGold");
		GameRunningData.m_pIns.m_GlobleMoney =  GameRunningData.m_pIns.m_GlobleMoney + Common.BUY_COIN_AND_GEM_NUMBER[PurchaseIndex];
		SoundController.m_pIns.PlaySoundByName("YX002");
		FlurryIAB("GetCoinSuccess", "Coin", Common.BUY_COIN_AND_GEM_NUMBER[PurchaseIndex]);


		if (GameRunningData.m_pIns.isFirstBuy)
		{
			Invoke("FirstBuy", 0.5f);
		}
		ProfileManager.GetSingleton().SaveProfile();				
	}
	
	//购买钻石成功
	public void BuyGemSuccess(int PurchaseIndex)
	{
		// Gem counterpart of BuyGoldSuccess, with the same first-purchase check and profile save.
		ChasherAnimation.StopAll();
		ChasherAnimation.Play("UseGem");
		GameRunningData.m_pIns.m_GlobleGem = GameRunningData.m_pIns.m_GlobleGem + Common.BUY_COIN_AND_GEM_NUMBER[PurchaseIndex];
		SoundController.m_pIns.PlaySoundByName("YX002");
		FlurryIAB("GetGemSuccess", "Gem", Common.BUY_COIN_AND_GEM_NUMBER[PurchaseIndex]);

		if (GameRunningData.m_pIns.isFirstBuy)
		{
			Invoke("FirstBuy", 0.5f);
		}
		ProfileManager.GetSingleton().SaveProfile();
	}

	// 首次购币成功
	public void FirstBuy()
	{
		// Clearing isFirstBuy limits the UniquePayingSuccess event to the first successful
		// purchase.
		GameRunningData.m_pIns.isFirstBuy = false;
		FlurryAndroid.logEvent("UniquePayingSuccess");
	}

	private void BeginPurchase(int type)
	{
	}

	//支付失败
	public void PurchaseFail()
	{
		// Hides the IAP mask; PurchaseCancel below does the same.
		m_IAPMask.active = false;
	}

	//支付取消
	public void PurchaseCancel()
	{
		m_IAPMask.active = false;
	}
	
	public void changeEquipment(string equipname,EasyMotion2D.Sprite equipSprite)
	{
		EasyMotion2D.SpriteTransform spriteTemp = null;
		// A name with no matching layer returns null and the call changes nothing.
		spriteTemp =OnSellItemRenderer.GetSpriteTransform(equipname);
		if (spriteTemp != null)
		{
			spriteTemp.overrideSprite = equipSprite;
		}
	}
	
	public void changeDialog(EasyMotion2D.Sprite equipSprite)
	{
		// Null before Start caches the renderer.
		if(DialogRenderer == null){
			return;
		}
		EasyMotion2D.SpriteTransform spriteTemp = null;
		// The dialog has one swappable layer, "DialogRoot".
		spriteTemp =DialogRenderer.GetSpriteTransform("DialogRoot");
		if (spriteTemp != null)
		{
			spriteTemp.overrideSprite = equipSprite;
		}
	}
	
	public void Invoke_ChooseLevel(){
		// An m_whereIntoShop of 1 returns to "ChooseLevel2"; any other value goes to "MainMenu".
		if(GameRunningData.m_pIns.m_whereIntoShop == 1){
			GameRunningData.m_pIns.LoadScene("ChooseLevel2");
		}
		else{
			GameRunningData.m_pIns.LoadScene ("MainMenu");
		}
	}
	
	
	private void NoEnoughGold(){
		// SendMessage calls the method by name on the components of panelUIController. Switching
		// the selection to "Gold3" then lets the next Buy tap start that coin pack purchase.
		panelUIController.SendMessage("Invoke_OpenIAPPanel");
		ChangeOnSellItem("Gold3");
	}
	
	private void NoEnoughGem(){
		// Gem counterpart: opens the gem panel, selects "NewGem3", and sends DisplayMaxGem after
		// the selection change.
		panelUIController.SendMessage("Invoke_OpenIAPPanelGem");
		ChangeOnSellItem("NewGem3");
		panelUIController.SendMessage("DisplayMaxGem");
	}
}
