/*
 * Checks the shop: its tabs, helper locks, item selection, buying with gold or gems, upgrades,
 * billing packs, the status top bar and the shop hints. RichShop gives 10000 gold and 1000 gems
 * after the scene starts so that purchases go through. Tests that use plain Start keep the scene's
 * own amounts, which the billing test shows to be zero gold. Prices and counts are read back from
 * the text that Shown reports for each item.
 */
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	static void RichShop()
	{
		Start("Shop");
		Data.m_GlobleMoney = 10000;
		Data.m_GlobleGem = 1000;
	}

	[Fact]
	public void TabsSetTheirStatesAndShowTheirPanels()
	{
		Start("Shop");
		// The talent panel opens first, with the dog at level 0.
		Assert.Equal("panel TalentUIPanel", Shown("m_pUIPanelManager"));
		Assert.Equal("text \"Lv0\"", Shown("TalentLevel0"));
		// Each tab marks itself state 1 and the others state 0. The equip tab lists the dog in its
		// first slot, and the item tab opens with the default dialog.
		Run("press PanelUIController Invoke_OpenEquipPanel");
		Assert.Equal("state 1", Shown("Tab0"));
		Assert.Equal("state 0", Shown("Tab1"));
		Assert.Equal("text \"NPC_DOG\"", Shown("EquipSlot0"));
		Run("press PanelUIController Invoke_OpenItemPanel");
		Assert.Equal("state 1", Shown("Icon2"));
		Assert.Equal("sprites DialogRoot=defaultDialog", Shown("SellDialog"));
		// The two pack tabs need 0.3 s for their animations. Each puts its third pack forward and
		// sends the other tab's third pack to its on-sell animation.
		Run("press PanelUIController Invoke_OpenIAPPanel", "wait 0.3");
		Assert.Equal("state 1", Shown("Tab3"));
		Assert.Equal("playing Gold3Selling", Shown("Gold3"));
		Assert.Equal("sprites root1=SpriteIAPGem3, root2=NoneSprite", Shown("OnSellItem"));
		Run("press PanelUIController Invoke_OpenIAPPanelGem", "wait 0.3");
		Assert.Equal("playing NewGem3Selling", Shown("NewGem3"));
		Assert.Equal("playing Gold3OnSell", Shown("Gold3"));
	}

	[Fact]
	public void HelperLevelsLiftTheLocksAndNoNPCPrompts()
	{
		Start("Shop");
		Assert.True(Get<Transform>("Locked0").gameObject.active);
		// Lock 0 is shown at dog level 0. With dog 3, lion 5 and bear 5, reopening the talent
		// panel shows Lv3 and lifts locks 0 and 2, while lock 9 stays.
		Data.levelDog = 3;
		Data.levelLion = 5;
		Data.levelBear = 5;
		Run("press PanelUIController Invoke_OpenTalentPanel");
		Assert.Equal("text \"Lv3\"", Shown("TalentLevel0"));
		Assert.False(Get<Transform>("Locked0").gameObject.active);
		Assert.False(Get<Transform>("Locked2").gameObject.active);
		Assert.True(Get<Transform>("Locked9").gameObject.active);
		// SelectNPCJudge here plays the no-helper prompt and switches to the equip tab.
		Run("press PanelUIController SelectNPCJudge");
		Assert.Equal("playing NoNPCAnim", Shown("PanelUIController"));
		Assert.Equal("state 1", Shown("Tab0"));
	}

	[Fact]
	public void ATapSelectsOneItemAndTheOthersGoBack()
	{
		RichShop();
		// A tap plays the item's selling animation and fills the dialog, and tapping another item
		// sends the earlier one to its on-sell animation. The launcher fills both sprite roots,
		// while the other items fill only the first.
		Run("tap ZombieIce");
		Assert.Equal("playing ZombieIceSelling", Shown("ZombieIce"));
		Assert.Equal("sprites DialogRoot=SpriteItemIceText", Shown("SellDialog"));
		Run("tap ZombieRemoveAD");
		Assert.Equal("playing ZombieIceOnSell", Shown("ZombieIce"));
		Assert.Equal("sprites root1=SpriteItemRemoveAD, root2=NoneSprite", Shown("OnSellItem"));
		Run("tap Launcher");
		Assert.Equal("playing LauncherSelling", Shown("Launcher"));
		Assert.Equal("sprites root1=SpriteItemLauncherCrystal, root2=SpriteItemLauncherCrystal2", Shown("OnSellItem"));
		Run("tap ZombieFence");
		Assert.Equal("sprites root1=SpriteItemSuperFence, root2=NoneSprite", Shown("OnSellItem"));
		Run("tap NewGem1");
		Assert.Equal("sprites root1=SpriteIAPGem4, root2=NoneSprite", Shown("OnSellItem"));
	}

	[Fact]
	public void BuyingWithGoldAndGemsRaisesThePrice()
	{
		RichShop();
		// The bomb costs 120 gold, plays the buy sound, logs the purchase and adds one to the
		// count. The next price rises to 136.
		string buy = Run("tap ZombieBomb", "press ShopUIController Invoke_Buy");
		Assert.Contains("sound: YX002", buy);
		Assert.Contains("analytics: PurchaseMadeShop {Item=ZombieBomb}", buy);
		Assert.Equal(10000 - 120, Data.m_GlobleMoney);
		Assert.Equal("text \"1\"", Shown("OnSellItemText"));
		Assert.Equal("text \"136\"", Shown("ItemBombPrice"));
		Assert.Equal("playing UseGold", Shown("ChasherAnim"));
		// Gem items work the same way: the vaccine costs 5 gems and then shows a price of 6.
		Run("tap ZombieVaccine", "press ShopUIController Invoke_Buy");
		Assert.Equal(1000 - 5, Data.m_GlobleGem);
		Assert.Equal("text \"6\"", Shown("ItemVaccinePrice"));
		// The chest raises the gold by 2000.
		Run("tap ZombieChest", "press ShopUIController Invoke_Buy");
		Assert.Equal(10000 - 120 + 2000, Data.m_GlobleMoney);
		// With 40 awake items owned, the price text reads 999.
		Data.ItemAwakeNum = 40;
		Run("tap ZombieAwake", "press ShopUIController Invoke_Buy");
		Assert.Equal("text \"999\"", Shown("ItemAwakePrice"));
	}

	[Fact]
	public void LauncherFenceAndAdsUpgradeUpToTheBest()
	{
		RichShop();
		// Each launcher purchase raises the type by one, to 2 and then 3, for 150 gems in all.
		// Another item is tapped between buys so that the launcher is chosen again. At type 3 a
		// further buy costs nothing and the dialog says it is already the best.
		Run("tap Launcher", "press ShopUIController Invoke_Buy");
		Assert.Equal(2, Data.m_LauncherType);
		Assert.Equal("playing Launcher2Selling", Shown("Launcher"));
		Run("tap ZombieIce", "tap Launcher", "press ShopUIController Invoke_Buy");
		Assert.Equal(3, Data.m_LauncherType);
		Assert.Equal(1000 - 150, Data.m_GlobleGem);
		Run("tap ZombieIce", "tap Launcher", "press ShopUIController Invoke_Buy");
		Assert.Equal(1000 - 150, Data.m_GlobleGem);
		Assert.Equal("sprites DialogRoot=SpriteItemAlreadyTheBestText", Shown("SellDialog"));
		// Two fence purchases reach type 3, after which the fence plays its blank animation and
		// offers the magic fence sprite.
		Run("tap ZombieFence", "press ShopUIController Invoke_Buy", "tap ZombieFence", "press ShopUIController Invoke_Buy");
		Assert.Equal(3, Data.m_FenceType);
		Assert.Equal("playing ZombieFenceBlankSelling", Shown("ZombieFence"));
		Run("tap ZombieIce", "tap ZombieFence");
		Assert.Equal("sprites root1=SpriteItemMagicFence, root2=NoneSprite", Shown("OnSellItem"));
		// Buying the ad removal sets its flag, and the item then plays its blank animation.
		Run("tap ZombieRemoveAD", "press ShopUIController Invoke_Buy");
		Assert.True(Data.m_AlreadyRemoveAD);
		Run("tap ZombieIce", "tap ZombieRemoveAD");
		Assert.Equal("playing ZombieRemoveADBlankSelling", Shown("ZombieRemoveAD"));
		Assert.Equal("sprites root1=SpriteItemRemoveAD, root2=NoneSprite", Shown("OnSellItem"));
	}

	[Fact]
	public void TooLittleMoneyOpensTheBestPack()
	{
		Start("Shop");
		// With no gold, buying a gold item opens the pack tab with the best gold pack chosen.
		// Buying a gem item chooses the best gem pack instead.
		Run("tap ZombieBomb", "press ShopUIController Invoke_Buy", "wait 0.3");
		Assert.Equal(0, Data.ItemBombNum);
		Assert.Equal("state 1", Shown("Tab3"));
		Assert.Equal("Gold3", ShopUIController.m_pIns.m_CurrentChooseItemName);
		Assert.Equal("playing Gold3Selling", Shown("Gold3"));
		Run("tap ZombieWind", "press ShopUIController Invoke_Buy", "wait 0.3");
		Assert.Equal("NewGem3", ShopUIController.m_pIns.m_CurrentChooseItemName);
		Assert.Equal("playing NewGem3Selling", Shown("NewGem3"));
	}

	[Fact]
	public void APackGoesToBillingAndComesBackUnpaid()
	{
		Start("Shop");
		// Billing answers unpaid by default. A gold pack logs its start, prints the billing
		// manager's failure and shows the failed panel, and the gold stays 0.
		string buy = Run("tap Gold1", "press ShopUIController Invoke_Buy");
		Assert.Contains("billing: purchase gold_pack_1", buy);
		Assert.Contains("analytics: GetCoinStart {Coin=5000}", buy);
		Assert.Contains("IABAndroidManager purchaseFailed", buy);
		Assert.Equal("shown", Shown("buyingPanelFailed"));
		Assert.Null(Shown("buyingPanel"));
		Assert.Equal(0, Data.m_GlobleMoney);
	}

	[Fact]
	public void APaidPackAddsItsGemsAndNoAnswerTimesOut()
	{
		Start("Shop");
		// With a paid answer, the gem pack adds 120 gems and shows the success panel. Half a
		// second later a paying event is logged, and the gems are saved.
		IABAndroid.AnswerPaid = true;
		string buy = Run("tap NewGem2", "press ShopUIController Invoke_Buy");
		Assert.Contains("analytics: GetGemSuccess {Gem=120}", buy);
		Assert.Equal(120, Data.m_GlobleGem);
		Assert.Equal("shown", Shown("buyingPanelSuccess"));
		Assert.Contains("analytics: UniquePayingSuccess", Run("wait 0.5"));
		Assert.Contains("\"m_GlobleGem\":120", PlayerPrefs.GetString(ProfileManager.SaveFile));
		// Once billing is stopped, no answer comes. The waiting panel stays until its timeout
		// panel appears within 31 seconds.
		IABAndroid.stopBillingService();
		Run("tap Gold2", "press ShopUIController Invoke_Buy");
		Assert.Equal("shown", Shown("buyingPanel"));
		Assert.Null(Shown("buyingPanelTimeOut"));
		Run("wait 31");
		Assert.Equal("shown", Shown("buyingPanelTimeOut"));
	}

	[Fact]
	public void BuyingInSurvivalShowsOnlyTheSurvivalPanels()
	{
		Start("Survive");
		// In survival a failed purchase shows the failed panel of that scene.
		Run("tap NewGem1", "press ShopUIController Invoke_Buy");
		Assert.Equal("shown", Shown("buyingPanelFailed"));
	}

	[Fact]
	public void IABTestButtonsReachBilling()
	{
		Start("IABTest");
		// Each button of the billing test scene reaches billing, with one frame between presses.
		string output = Run("button Test Purchase", "frames 1", "button Restore Transactions", "frames 1", "button Enable High Details Logs");
		Assert.Contains("billing: purchase android.test.purchased", output);
		Assert.Contains("IABAndroidManager purchaseFailed", output);
		Assert.Contains("IABAndroidManager transactionsRestored:", output);
		Assert.Contains("billing: confirm pending purchases", output);
		Assert.Contains("billing: logging True", output);
		Assert.Contains("billing: stopped", Run("button Quit and Crash App (for testing)"));
	}

	[Fact]
	public void StatusBarShowsMoneyAndLevelAndStartsTheGame()
	{
		Start("Demo");
		// Money and level are set before the first frame so the bar shows them. Starting the game
		// saves the selected level.
		Data.m_GlobleMoney = 321;
		Data.m_CurrentSelectChapter = 2;
		Data.m_CurrentSelectLevel = 20;
		Run("frames 1");
		Assert.Equal("text \"321\"", Shown("existGold"));
		Assert.Equal("text \"      2   4\"", Shown("currentLevelText"));
		Run("press StatusTopBar Invoke_StartGame");
		Assert.True(Data.isGaming);
		Assert.Contains("\"m_CurrentSelectLevel\":20", PlayerPrefs.GetString(ProfileManager.SaveFile));
		// In survival the level text is hidden, and Main menu leaves for MainMenu.
		Start("Survive");
		Data.surviveJudge = true;
		Run("frames 1");
		Assert.Null(Shown("currentLevelText"));
		Run("press StatusTopBar Invoke_MainMenu", "frames 1");
		Assert.Equal("MainMenu", Data.m_WillBeLoadSceneName);
	}

	[Fact]
	public void LevelThreeItemTutorialStepsThroughItsHints()
	{
		RichShop();
		// At level 3, tapping an item starts the item hints. Two buys move to hint 2, a new tap to
		// hint 3, and the vaccine tap sets the fifth-step flag.
		Data.m_CurrentSelectLevel = 3;
		Run("tap ZombieWind");
		Assert.Equal("playing TeachItem1", Shown("TeachManager"));
		Run("press ShopUIController Invoke_Buy", "press ShopUIController Invoke_Buy");
		Assert.Equal("playing TeachItem2", Shown("TeachManager"));
		Run("tap ZombieIce");
		Assert.Equal("playing TeachItem3", Shown("TeachManager"));
		Assert.Equal("playing ZombieWindOnSell", Shown("ZombieWind"));
		Run("tap ZombieVaccine");
		Assert.True(Data.m_bUnlock_NPC_TEACH_5);
		Assert.False(Data.m_bUnlock_NPC_TEACH_7);
		// Opening the equip tab shows hint 7 once and sets its flag, so a later tap stays on hint
		// 7.
		Run("press PanelUIController Invoke_OpenEquipPanel");
		Assert.Equal("playing TeachItem7", Shown("TeachManager"));
		Assert.True(Data.m_bUnlock_NPC_TEACH_7);
		Run("tap ZombieWind");
		Assert.Equal("playing TeachItem7", Shown("TeachManager"));
	}

	[Fact]
	public void LevelTwoTalentHintShowsOnce()
	{
		Start("Shop");
		// At level 2, opening the equip tab shows the talent hint and sets its flag.
		Data.m_CurrentSelectLevel = 2;
		Run("press PanelUIController Invoke_OpenEquipPanel");
		Assert.Equal("playing TeachTalent4", Shown("TeachManager"));
		Assert.True(Data.m_bUnlock_NPC_TEACH_4);
	}
}
