/*
 * Checks survival mode: starting without a helper, waves, score and high score, the pause and
 * confirm panels, and the super bomb. Survive starts the scene and sets the survival flag and
 * level 10 before any press. The tests then drive SurviveUIController and read the SurvivePanels
 * panel.
 */
using UnityEngine;
using Xunit;

public class SurviveTests : GameTest
{
	static void Survive()
	{
		Start("Survive");
		Data.surviveJudge = true;
		Data.m_CurrentSelectLevel = 10;
	}

	[Fact]
	public void NoEquippedHelperOpensTheEquipTabAndPrompts()
	{
		Survive();
		// With every slot emptied, Start shows the no-helper prompt on the equip tab and no battle
		// items.
		foreach (GameRunningData.EquipNPC slot in Data.m_EquipNPCs) slot.type = NPC_TYPE.NPC_NONE;
		Run("press StatusTopBar Invoke_StartGame");
		Assert.Equal("playing NoNPCAnim", Shown("PanelUIController"));
		Assert.Equal("state 1", Shown("Tab0"));
		Assert.Null(Shown("ItemSuperBomb"));
	}

	[Fact]
	public void ARunPassesWavesScoresAndKeepsTheHighScore()
	{
		Survive();
		Data.highScoreSurvive = 100;
		Run("press StatusTopBar Invoke_StartGame");
		Assert.Contains("analytics: SurviveStart {npcName0=Dog, npcLevel0=0}", Run("wait 3"));
		// Wave 9 plays no sound, and wave 10 does.
		Assert.DoesNotContain("YX006", Run("press SurviveUIController ChangeWaveNum 9"));
		Assert.Contains("sound: YX006", Run("press SurviveUIController ChangeWaveNum 10"));
		Assert.Equal("text \"10\"", Shown("ScreenWaveText"));
		// Tapping a gem adds one gem and moves the gem element to 0,0.
		Run("tap Gem");
		Assert.Equal(1, Data.m_GlobleGem);
		Assert.Equal("text \"1\"", Shown("GemText"));
		Assert.Equal(new Vector2(0, 0), Get<EasyMotion2D.GUIElement>("GemElement").position);
		// Bag index 0 is shown as bag 1.
		Run("press SurviveUIController ChangeItemBagNum 0 2");
		Assert.Equal("text \"2\"", Shown("ItemBag1Num"));
		Run("press SurviveUIController AddScore 150");
		Assert.Equal("text \"150\"", Shown("ScreenScoreText"));
		// A score of 150 beats the stored 100, so it becomes the high score and is saved. After
		// Replay, a score of 20 keeps 150 as the high score.
		string finish = Run("press EnemyManager GameOver false");
		Assert.Contains("analytics: SurviveComplete {wave=10, score=150}", finish);
		Assert.Equal("text \"150\"", Shown("HighScoreText"));
		Assert.Equal(150, Data.highScoreSurvive);
		Assert.Contains("\"highScoreSurvive\":150", PlayerPrefs.GetString(ProfileManager.SaveFile));
		Run("press SurviveUIController Invoke_Replay");
		Assert.Equal("text \"0\"", Shown("ScreenScoreText"));
		Run("press SurviveUIController AddScore 20", "press EnemyManager GameOver false");
		Assert.Equal("text \"150\"", Shown("HighScoreText"));
		Assert.Equal("text \"20\"", Shown("ScoreText"));
		// Menu leaves the run and returns to the talent panel.
		Run("press SurviveUIController Invoke_Menu");
		Assert.False(Data.isGaming);
		Assert.Null(Shown("ItemSuperBomb"));
		Assert.Equal("panel TalentUIPanel", Shown("m_pUIPanelManager"));
	}

	[Fact]
	public void PauseResumeAndTheMakeSurePanels()
	{
		Survive();
		Run("press StatusTopBar Invoke_StartGame", "key Escape");
		Assert.Equal("playing PauseGameZombie", Shown("optionBtnAnim"));
		// While paused by Escape, helpers cannot be dragged.
		Assert.False(NPCManager.m_pInstance.CanDrag);
		Run("press SurviveUIController Invoke_OptionZombie", "press SurviveUIController Invoke_PauseGameZombie");
		Assert.Equal(0, Time.timeScale);
		Run("press SurviveUIController Invoke_Sound");
		Assert.False(Data.m_bSoundOn);
		Run("press SurviveUIController Invoke_Option");
		Assert.Equal("state 1", Shown("m_SoundBtn"));
		// Confirming and resuming from the options returns to the main panel. The same from the
		// finish panel goes back to the finish panel with time still stopped.
		Run("press SurviveUIController Invoke_Makesure", "press SurviveUIController Invoke_Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("panel MainPanel", Shown("SurvivePanels"));
		Run("press EnemyManager GameOver false", "press SurviveUIController Invoke_MakesureFromFinish", "press SurviveUIController Invoke_Resume");
		Assert.Equal("panel FinishPanel", Shown("SurvivePanels"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void SuperBombInSurvivalTakesTenGems()
	{
		Survive();
		// 12 gems pay for one bomb of 10, leaving 2, and the panel returns to the main panel.
		Data.m_GlobleGem = 12;
		Run("press StatusTopBar Invoke_StartGame", "tap ItemSuperBomb");
		Assert.Equal("panel MakeSureSuperBomb", Shown("SurvivePanels"));
		Run("press SurviveUIController Invoke_MakeSureMaxBombOk");
		Assert.Equal(2, Data.m_GlobleGem);
		Assert.Equal("panel MainPanel", Shown("SurvivePanels"));
	}
}
