/*
 * Drives the battle scene through scripted commands and checks its outcomes: starting, winning,
 * losing, pausing, choosing a level and using each in-battle item. Play loads the scene, sets the
 * chosen level and presses the start button. It then lets one frame pass so the battle has begun
 * before any assertion runs. Every test reads shared state on Data and on the manager singletons,
 * plus the text that Run returns and that Shown reports for a named object, so the order of
 * commands inside a test decides what is checked.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// The level is set after Start and before the start press, because the press uses the
	/// selection. The analytics event later reports level 4 as 1-4.
	/// </summary>
	static void Play(int level)
	{
		Start("Demo");
		Data.m_CurrentSelectLevel = level;
		Run("press StatusTopBar Invoke_StartGame", "frames 1");
	}

	[Fact]
	public void StartingALevelShowsTheHudAndPlacesTheEnemies()
	{
		Play(4);
		Assert.Null(Shown("ZombieBomb"));
		Assert.Null(Shown("existGold"));
		Assert.Equal("panel MainPanel", Get<UIPanelManager>("GamePanels").CurrentPanel == "MainPanel" ? "panel MainPanel" : null);
		// Level 4 places three living enemies. The same count after Replay shows that the restart
		// rebuilds them instead of adding to them.
		Assert.Equal(3, EnemyManager.m_pInstance.m_AliveEnemyList.Count);
		Assert.True(NPCManager.m_pInstance.CanDrag);
		Assert.Contains("analytics: LevelStart {gameLevel=1-4, npcName0=Dog, npcLevel0=0}", Run("wait 3"));
		// The timer counts down from about 180, so three seconds of waiting leaves about 177.
		// After Replay it is back near 180.
		Assert.InRange(GameTimer.m_pInstance.m_GameTime, 176.5f, 177.5f);
		Run("press GameUIController Invoke_Replay");
		Assert.Equal(3, EnemyManager.m_pInstance.m_AliveEnemyList.Count);
		Assert.InRange(GameTimer.m_pInstance.m_GameTime, 179.9f, 180f);
		// Checking the tag as well as the list catches enemies that Replay would leave behind in
		// the scene.
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Enemy").Length);
	}

	[Fact]
	public void AWinGivesStarsRewardsAndOpensTheNextLevel()
	{
		Play(8);
		// Level 8 is stored at index 7, so the win writes its result there in place of the preset
		// 1 and opens level 9 at index 8.
		Data.m_LevelState[7] = 1;
		// Ten hits from ten shots give a hit rate of 100, which the finish panel prints.
		NPCManager.m_pInstance.m_ShootNumber = 10;
		NPCManager.m_pInstance.m_HitNumber = 10;
		int gold = Data.m_GlobleMoney;
		// Gold picked up in battle (40) is shown apart from the level reward (50) as "40+50", and
		// both reach the purse: start + 40 + 50.
		Run("press GameUIController AddGold 40", "press EnemyManager GameOver true");
		Assert.Equal("panel FinishPanel", "panel " + Get<UIPanelManager>("GamePanels").CurrentPanel);
		// The finish panel writes its results after a delay, so the values are checked only after
		// 1.1 seconds.
		Run("wait 1.1");
		Assert.Equal(4, Data.m_LevelState[7]);
		Assert.Equal(5, Data.m_LevelState[8]);
		Assert.Equal(9, Data.m_FinalLevel);
		Assert.Equal(gold + 40 + 50, Data.m_GlobleMoney);
		Assert.Equal("text \"40+50\"", Shown("WinGoldText"));
		Assert.Equal("text \"100\"", Shown("WinHitRateText"));
		// The helper level is set before Next to show that the talent panel reads it when it
		// opens.
		Data.levelDog = 3;
		// Next leaves the battle. Its panels close, the selection moves to level 9, the game stops
		// counting as running and time runs at normal speed.
		Run("press GameUIController Invoke_Next");
		Assert.Equal("TalentUIPanel", Get<UIPanelManager>("GamePanels").CurrentPanel);
		Assert.Equal("text \"Lv3\"", Shown("TalentLevel0"));
		Assert.Null(Shown("optionFinish"));
		Assert.Null(Shown("WinGoldText"));
		Assert.Equal(9, Data.m_CurrentSelectLevel);
		Assert.False(Data.isGaming);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void StarsFollowHitRateFenceAndTimeLeft()
	{
		Play(4);
		// With the fence at 40 HP, level 4 stores 2 at index 3 and only the first star is shown.
		EnemyManager.m_pInstance.m_Fence.GetComponent<Fence>().m_HP = 40;
		Run("press EnemyManager GameOver true", "wait 1.1");
		Assert.Equal(2, Data.m_LevelState[3]);
		Assert.Equal("animation playing", Shown("WinStar0"));
		Assert.Equal("hidden", Shown("WinStar1"));
		// A second run without the fence damage stores 3 for level 4. The 3 already held for level
		// 5 at index 4 is kept and not reset by the unlock.
		Play(4);
		Data.m_LevelState[4] = 3;
		Run("press EnemyManager GameOver true", "wait 1.1");
		Assert.Equal(3, Data.m_LevelState[3]);
		Assert.Equal(3, Data.m_LevelState[4]);
	}

	[Fact]
	public void ALossSavesAndShowsTheFailPanel()
	{
		Play(4);
		// A loss logs a fail event, plays the losing music, shows the fail option and leaves level
		// 5 at state 0, so nothing unlocks.
		string output = Run("press EnemyManager GameOver false");
		Assert.Contains("analytics: LevelFail {level=1-4}", output);
		Assert.Contains("music: play Music_Lose", output);
		Assert.Equal("shown", Shown("optionFailed"));
		Assert.Equal(0, Data.m_LevelState[4]);
		// Confirming the restart closes the fail option. Replay then clears the game-over flag.
		Run("press GameUIController Invoke_MakeSureRestartF");
		Assert.Null(Shown("optionFailed"));
		Run("press GameUIController Invoke_Replay");
		Assert.False(EnemyManager.m_pInstance.m_bGameOver);
		// Menu after a second loss returns to the talent panel after half a second and shows the
		// gold counter again.
		Run("press EnemyManager GameOver false", "press GameUIController Invoke_Menu", "wait 0.5");
		Assert.NotNull(Shown("existGold"));
		Assert.Equal("TalentUIPanel", Get<UIPanelManager>("GamePanels").CurrentPanel);
		Assert.False(Data.isGaming);
	}

	[Fact]
	public void PauseResumeOptionsAndHelp()
	{
		Play(4);
		// Escape only starts the pause button animation. The game actually pauses, at time scale
		// 0, once the option and pause presses follow.
		Run("key Escape");
		Assert.Equal("playing PauseGameZombie", Shown("optionBtnAnim"));
		Run("press GameUIController Invoke_OptionZombie", "press GameUIController Invoke_PauseGameZombie");
		Assert.Equal(0, Time.timeScale);
		Assert.True(EnemyManager.m_pInstance.m_bGamePause);
		Assert.Equal("state 0", Shown("m_MusicBtn"));
		// The music button shows state 0 while music is on, and the press turns music off.
		Run("press GameUIController Invoke_Music");
		Assert.False(Data.m_bMusicOn);
		Run("press GameUIController Invoke_Help");
		Assert.True(EnemyManager.m_pInstance.m_bHelpState);
		Assert.Equal("shown", Shown("m_HelpPanelBackButton"));
		// Closing help and resuming restores time scale 1 and plays the resume animation.
		Run("press GameUIController Invoke_HelpBack", "press GameUIController Invoke_ResumeAnim");
		Assert.Equal(1, Time.timeScale);
		Assert.False(EnemyManager.m_pInstance.m_bGamePause);
		Assert.Equal("playing ResumeGameZombie", Shown("optionBtnAnim"));
		float time = GameTimer.m_pInstance.m_GameTime;
		// Going to the background also starts the pause animation. While the option panel stays
		// open for a second, the game timer does not move (checked to one decimal place).
		Run("background");
		Assert.Equal("playing PauseGameZombie", Shown("optionBtnAnim"));
		Run("press GameUIController Invoke_Option", "wait 1");
		Assert.Equal(time, GameTimer.m_pInstance.m_GameTime, 1);
		Run("press GameUIController Invoke_Resume");
		Assert.True(NPCManager.m_pInstance.CanDrag);
	}

	[Fact]
	public void LevelPlusMinusStayWithinOneToSixtyFour()
	{
		// The level buttons are checked without a battle. Minus at level 1 stays at 1, and two
		// plus presses from 63 stop at 64.
		Start("Demo");
		Run("press GameUIController Invoke_LevelMinus");
		Assert.Equal(1, Data.m_CurrentSelectLevel);
		Data.m_CurrentSelectLevel = 63;
		Run("press GameUIController Invoke_LevelPlus", "press GameUIController Invoke_LevelPlus");
		Assert.Equal(64, Data.m_CurrentSelectLevel);
	}

	[Fact]
	public void SurviveUnlockAndLastSuccessPanels()
	{
		Play(4);
		// These panels can be opened during a battle. Confirming the survive unlock clears the
		// lock flag, and closing the last-success panel logs level complete and ends the battle.
		Run("press GameUIController Invoke_MakeSureUnlockSurviveMode");
		Assert.Equal("shown", Shown("unlockSurviveModePanel"));
		Run("press GameUIController Invoke_HideUnlockSurviveInfoPanel");
		Assert.False(Data.isSurviveModeLocked);
		Run("press GameUIController Invoke_OpenLastSuccess");
		Assert.Equal("shown", Shown("m_LastSuccessPanel"));
		Assert.Contains("analytics: LevelComplete", Run("press GameUIController Invoke_CloseLastSuccess"));
		Assert.True(EnemyManager.m_pInstance.m_bGameOver);
	}

	[Fact]
	public void ItemStripSnapsToTheNearestItem()
	{
		Play(4);
		// An 80-unit drag followed by 200 frames lets the strip settle at x -300 (to one decimal),
		// with item 1 scaled to 1.1.
		Run("drag ItemDragPanel 80", "frames 200");
		Assert.Equal(-300, Get<Transform>("ItemDragPanel").position.x, 1);
		Assert.Equal(1.1f, Get<Transform>("ItemObject1").localScale.x);
	}

	[Fact]
	public void SuperBombNeedsGemsAsksAndKnocksTheEnemiesBack()
	{
		Play(4);
		// Before gems are set, the item shows its no-gem sprite and a tap does not open the
		// confirm panel. With 15 gems the same tap opens the panel and stops time.
		Assert.Equal("sprites SuperBomb=noGemSprite", Shown("ItemSuperBomb"));
		Run("tap ItemSuperBomb");
		Assert.NotEqual("MakeSureSuperBomb", Get<UIPanelManager>("GamePanels").CurrentPanel);
		Data.m_GlobleGem = 15;
		Run("tap ItemSuperBomb");
		Assert.Equal("MakeSureSuperBomb", Get<UIPanelManager>("GamePanels").CurrentPanel);
		Assert.Equal(0, Time.timeScale);
		Vector3 before = EnemyManager.m_pInstance.m_AliveEnemyList[0].transform.position;
		// Confirming costs 10 gems (15 to 5), plays the blast sound and knocks the first enemy
		// back 100 units at once. Over the next 12 frames it is pushed a further 350.
		Assert.Contains("sound: YX016", Run("press GameUIController Invoke_MakeSureMaxBombOk"));
		Assert.Equal(5, Data.m_GlobleGem);
		Assert.Equal(100, (EnemyManager.m_pInstance.m_AliveEnemyList[0].transform.position - before).magnitude, 1);
		Assert.Equal("playing Effect_FireGroundBIG", Shown("Effect_FireGround"));
		Vector3 afterFirst = EnemyManager.m_pInstance.m_AliveEnemyList[0].transform.position;
		Run("frames 12");
		Assert.Equal(350, (EnemyManager.m_pInstance.m_AliveEnemyList[0].transform.position - afterFirst).magnitude, 1);
		// Once the blasts are under way the item is idle again, and with 5 gems left it shows the
		// no-gem sprite.
		Assert.Equal(ItemSuperBomb_State.State_Idle, Get<ItemSuperBomb>("ItemSuperBomb").stateMaxBomb);
		Assert.Equal("sprites SuperBomb=noGemSprite", Shown("ItemSuperBomb"));
		// A replay while the blasts still play: the next super bomb still finds free effects.
		Run("press GameUIController Invoke_Replay", "frames 1");
		// Gems and the enemy's position are taken again because Replay reset the battle.
		Data.m_GlobleGem = 15;
		before = EnemyManager.m_pInstance.m_AliveEnemyList[0].transform.position;
		Run("tap ItemSuperBomb", "press GameUIController Invoke_MakeSureMaxBombOk");
		Assert.Equal("playing Effect_FireGroundBIG", Shown("Effect_FireGround"));
		Assert.Equal(100, (EnemyManager.m_pInstance.m_AliveEnemyList[0].transform.position - before).magnitude, 1);
	}

	[Fact]
	public void SuperBombBlinksWhileTheFenceIsUnderHalf()
	{
		Play(4);
		// At 49 HP the fence is under half. After 0.21 s the item is faded to alpha 0.2, and a
		// further 0.25 s later it is opaque again, so it blinks.
		EnemyManager.m_pInstance.m_Fence.GetComponent<Fence>().m_HP = 49;
		Run("wait 0.21");
		Assert.Contains("alpha 0.2", Shown("ItemSuperBomb"));
		Run("wait 0.25");
		Assert.DoesNotContain("alpha", Shown("ItemSuperBomb"));
	}

	[Fact]
	public void VaccineHealsTheFenceAndNotTwiceAtOnce()
	{
		Play(4);
		Fence fence = EnemyManager.m_pInstance.m_Fence.GetComponent<Fence>();
		// From 50 HP one vaccine heals the fence to 60 over its one-second effect, which plays at
		// the fence's height.
		fence.m_HP = 50;
		Assert.Contains("sound: YX026", Run("tap ItemVaccine"));
		Assert.Equal("playing Effect_Vaccine", Shown("Effect_Vaccine"));
		Assert.Equal(fence.transform.position.y, Get<EffectBase>("Effect_Vaccine").transform.position.y);
		// A second tap while the effect plays is ignored and makes no sound. Once the effect ends,
		// the item works again.
		Assert.DoesNotContain("YX026", Run("tap ItemVaccine"));
		Run("wait 1");
		Assert.Equal(60, fence.m_HP, 0);
		Assert.Contains("sound: YX026", Run("tap ItemVaccine"));
	}

	[Fact]
	public void HelperCardShowsOnceAtLevelTwoAndPausesUntilTapped()
	{
		// Level 2 shows the bear helper card and stops the game. A tap during the card's opening
		// animation does nothing.
		Play(2);
		Assert.True(Data.m_bTeachStopGame);
		Assert.Equal("playing NPCActiveStart; sprites card=Card_Bear", Shown("NPCActiveManager"));
		Assert.DoesNotContain("YX001", Run("tap NPCActiveManager"));
		Assert.Contains("StartAnimtionOver", Run("wait 1"));
		// After the opening animation, a tap plays a sound and starts the closing animation. The
		// game stays stopped until that animation ends and the card hides.
		Assert.Contains("sound: YX001", Run("tap NPCActiveManager"));
		Assert.True(Data.m_bTeachStopGame);
		Assert.Contains("EndAnimtionOver", Run("wait 1"));
		Assert.False(Data.m_bTeachStopGame);
		Assert.Contains("hidden", Shown("NPCActiveManager"));
		// Replay leaves the game running without the card, and the pumpkin unlock flag stays set.
		Run("press GameUIController Invoke_Replay");
		Assert.False(Data.m_bTeachStopGame);
		Assert.True(Data.m_bUnlock_Pumpkin);
	}
}
