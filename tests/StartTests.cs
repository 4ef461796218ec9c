/*
 * Checks the splash, story and loader scenes, the music and sound switches, the saved profile and
 * the rotating mesh. Scene changes are read from the "scene:" lines that Run prints, and the waits
 * are spaced to fall before or after each timed step.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void SplashFadesEachLogoThenTheStoryForANewProfile()
	{
		Start("Logo");
		// The first logo shows by 3 s and the second 2.5 s later. A new profile reaches the story
		// after another 4.5 s.
		Assert.Contains("texture Logo1", Run("wait 3", "show"));
		Assert.Contains("texture Logo2", Run("wait 2.5", "show"));
		Assert.Contains("scene: Story", Run("wait 4.5"));
	}

	[Fact]
	public void SplashGoesToTheMainMenuPastLevelOneOnceDailyTimeIsOver()
	{
		Start("Logo");
		// Past level 1, once the daily time step is over, the splash ends in the main menu.
		Data.m_CurrentSelectLevel = 2;
		Assert.True(DailyTime.m_pIns.m_getInternetOver);
		Assert.Contains("scene: MainMenu", Run("wait 10"));
	}

	[Fact]
	public void SplashTimeoutForcesTheLoadAfterSixtySeconds()
	{
		Start("Logo");
		// Removing the logo texture keeps the splash from finishing. Nothing loads for 59 s, and
		// the timeout forces the story load just after 60 s.
		Get<GUITexture>("Logo").texture = null;
		Assert.DoesNotContain("scene:", Run("wait 59"));
		string output = Run("wait 1.1");
		Assert.Contains("Load Logo request TimeOut", output);
		Assert.Contains("scene: Story", output);
	}

	[Fact]
	public void StoryTurnsItsTwoPagesThenLoadsDemoThroughTheLoader()
	{
		Start("Story");
		// Taps during the first second are ignored. After that, a tap turns to page 2 with a
		// sound.
		Assert.DoesNotContain("sound:", Run("tap Story"));
		Run("wait 1");
		Assert.Contains("sound: YX001", Run("tap Story"));
		Assert.Equal("playing Story2", Shown("Story"));
		// Two quick taps load nothing. A tap after another second loads Demo through the loader,
		// which reaches it 4 s later.
		Assert.DoesNotContain("scene:", Run("tap Story", "tap Story"));
		Assert.Contains("scene: LoaderScene", Run("wait 1", "tap Story", "frames 1"));
		Assert.Equal("Demo", Data.m_WillBeLoadSceneName);
		Assert.Contains("scene: Demo", Run("wait 4"));
	}

	[Fact]
	public void StoryGoesToTheMainMenuPastLevelOne()
	{
		Start("Story");
		// Past level 1 the story ends in the main menu instead.
		Data.m_CurrentSelectLevel = 5;
		Run("tap Story", "wait 1", "tap Story", "tap Story", "wait 1", "tap Story", "frames 1");
		Assert.Equal("MainMenu", Data.m_WillBeLoadSceneName);
	}

	[Fact]
	public void LoaderBarClimbsToPointEightWhileTheSceneLoads()
	{
		Start("MainMenu");
		Data.LoadScene("Manual");
		// The bar reads 0.5 after 2 s and about 0.8 at 3.3 s, while the scene is still loading.
		// The scene opens by 3.6 s.
		Assert.Contains("scene: LoaderScene", Run("frames 1"));
		Run("wait 2");
		Assert.Equal("value 0.5", Shown("LoadingProgressBar"));
		Assert.DoesNotContain("scene: Manual", Run("wait 1.3"));
		Assert.StartsWith("value 0.8", Shown("LoadingProgressBar"));
		Assert.Contains("scene: Manual", Run("wait 0.3"));
	}

	[Fact]
	public void MusicPlaysSwitchesMutesAndPauses()
	{
		Start("Demo");
		Assert.True(AudioManager.m_pIns.m_MusicSource.isPlaying);
		Assert.Contains("music: mute Music_Original", Run("press GameUIController Invoke_Music"));
		// Muted music still switches to the losing track. Going to the background pauses it, and
		// coming back plays it again.
		string finish = Run("press StatusTopBar Invoke_StartGame", "press EnemyManager GameOver false");
		Assert.Contains("music: play Music_Lose (muted)", finish);
		Assert.Contains("music: pause Music_Lose", Run("background"));
		Assert.Contains("music: play Music_Lose", Run("foreground"));
		AudioManager.m_pIns.UpdateMusicVolume(0.5f);
		Assert.Equal(0.5f, AudioManager.m_pIns.m_MusicSource.volume);
	}

	[Fact]
	public void SoundsPlayByNameOnlyWhileSoundIsOn()
	{
		Start("Demo");
		Assert.Contains("sound: YX001", Run("press StatusTopBar Invoke_StartGame"));
		// With sound off, the option and resume presses make no sound.
		Run("press GameUIController Invoke_Sound");
		Assert.False(Data.m_bSoundOn);
		Assert.DoesNotContain("sound:", Run("press GameUIController Invoke_Option", "press GameUIController Invoke_ResumeAnim"));
	}

	[Fact]
	public void ProfileIsThereOnTheNextRun()
	{
		Start("MainMenu");
		Assert.Equal(10000, Data.m_GlobleMoney);
		// Music off and level 7 are saved and read back on the next start, along with the gems,
		// the equipped dog and the not-playing flag.
		Run("press MainMenuUIController Invoke_Music", "key Escape");
		Data.m_CurrentSelectLevel = 7;
		ProfileManager.GetSingleton().SaveProfile();
		Start("MainMenu");
		Assert.Equal(7, Data.m_CurrentSelectLevel);
		Assert.Equal(1000, Data.m_GlobleGem);
		Assert.False(Data.m_bMusicOn);
		Assert.Equal(NPC_TYPE.NPC_DOG, Data.m_EquipNPCs[0].type);
		Assert.False(Data.isGaming);
	}

	[Fact]
	public void RoundAnimationRebuildsItsMeshEveryFrame()
	{
		Start("MainMenu");
		Assert.Equal("mesh 4 vertices, 2 triangles", Shown("RoundAnimation"));
		RoundAnimation round = Get<RoundAnimation>("RoundAnimation");
		// Replacing the arrays with a single three-vertex triangle changes the mesh after one
		// frame.
		round.newVertices = new[] { Vector3.zero, Vector3.one, new Vector3(1, 0, 0) };
		round.newUV = new Vector2[3];
		round.newTriangles = new[] { 0, 1, 2 };
		Run("frames 1");
		Assert.Equal("mesh 3 vertices, 1 triangles", Shown("RoundAnimation"));
	}
}
