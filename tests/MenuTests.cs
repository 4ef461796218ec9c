/*
 * Checks the main menu, the quit dialog, the music switch, the credits and links, the manual and
 * the daily login reward. Each test starts a scene, drives it with Run commands and asserts on
 * Data and on the printed output. The daily login test runs a small HTTP server on the loopback
 * address that answers every request with s_Date, and points the game at it through the
 * DAILY_TIME_URL environment variable. It then replays the splash with different dates, so the
 * streak can be seen to start, hold, grow and reset.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void MainMenuGivesANewProfileItsStartAndPlayLoadsDemo()
	{
		// A new profile starts with 1000 gems, 10000 gold and the dog at level 1.
		Start("MainMenu");
		Assert.Equal(1000, Data.m_GlobleGem);
		Assert.Equal(10000, Data.m_GlobleMoney);
		Assert.Equal(1, Data.levelDog);
		string play = Run("press MainMenuUIController Invoke_Play");
		Assert.Contains("sound: explore", play);
		Assert.Equal("playing Effect_BigBomb", Shown("BombEffect(Clone)"));
		// Play is taken only once: a second press gives no explosion sound. After half a second
		// the loader scene opens with Demo as its target.
		Assert.DoesNotContain("explore", Run("press MainMenuUIController Invoke_Play"));
		Assert.Contains("scene: LoaderScene", Run("wait 0.5"));
		Assert.Equal("Demo", Data.m_WillBeLoadSceneName);
	}

	[Fact]
	public void SurviveOpensOnlyWithEveryEnemyOrPastLevelFiftyFour()
	{
		Start("MainMenu");
		// While survival is locked, the button only shows the unlock panel, and hiding that panel
		// loads no scene.
		Run("press MainMenuUIController Invoke_SurviveBtn");
		Assert.Equal("shown", Shown("unlockSurviveModePanel"));
		Assert.DoesNotContain("scene:", Run("press MainMenuUIController Invoke_HideUnlockSurviveInfoPanel", "wait 1"));
		// Opening level 64, at index 63, is enough to enter survival.
		Data.m_LevelState[63] = (int)LEVEL_STATE.OPEN;
		Run("press MainMenuUIController Invoke_SurviveBtn", "wait 0.5");
		Assert.True(Data.surviveJudge);
		Assert.Equal("Survive", Data.m_WillBeLoadSceneName);
		Start("MainMenu");
		// Starting the menu again with level 55 selected also opens survival.
		Data.m_CurrentSelectLevel = 55;
		Run("press MainMenuUIController Invoke_SurviveBtn", "wait 0.5");
		Assert.Equal("Survive", Data.m_WillBeLoadSceneName);
	}

	[Fact]
	public void EscapeOpensTheQuitDialogThatStopsTimeAndBlocksTheMenu()
	{
		Start("MainMenu");
		// While the quit dialog is open, time is stopped and the play, credits, music and survive
		// presses are all ignored.
		Run("key Escape");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("shown", Shown("gameQuit"));
		Assert.DoesNotContain("explore", Run("press MainMenuUIController Invoke_Play", "press MainMenuUIController Invoke_Credits"));
		Run("press MainMenuUIController Invoke_Music", "press MainMenuUIController Invoke_SurviveBtn");
		Assert.True(Data.m_bMusicOn);
		Assert.Null(Shown("creditsPanel"));
		// Cancel restores time and hides the dialog. Escape followed by Quit ends the game.
		Run("press MainMenuUIController Invoke_ButtonQuitCancel");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Shown("gameQuit"));
		Assert.Contains("quit", Run("key Escape", "press MainMenuUIController Invoke_ButtonQuit"));
		Assert.True(Engine.Quit);
	}

	[Fact]
	public void MusicButtonSwitchesMusicAndSoundTogether()
	{
		Start("MainMenu");
		// One button switches music and sound together. When they are off, the music source is
		// muted and the button shows state 1.
		Run("press MainMenuUIController Invoke_Music");
		Assert.False(Data.m_bMusicOn);
		Assert.False(Data.m_bSoundOn);
		Assert.Equal("state 1", Shown("buttonSound"));
		Assert.True(AudioManager.m_pIns.m_MusicSource.mute);
		Run("press MainMenuUIController Invoke_Music");
		Assert.True(Data.m_bSoundOn);
		Assert.Equal("state 0", Shown("buttonSound"));
	}

	[Fact]
	public void CreditsShopManualAndLinks()
	{
		Start("MainMenu");
		Run("press MainMenuUIController Invoke_Credits");
		Assert.Equal("shown", Shown("creditsPanel"));
		Assert.Null(Shown("mainPanel"));
		// Escape closes the credits and brings back the main panel. Each link press prints the
		// address it opens.
		Run("key Escape");
		Assert.Null(Shown("creditsPanel"));
		Assert.Equal("shown", Shown("mainPanel"));
		string links = Run("press MainMenuUIController Invoke_EulaAction", "press MainMenuUIController Invoke_PrivacyAction", "press MainMenuUIController Invoke_TermsAction");
		Assert.Contains("open url: http://terms.publisher.example/legalapp/mobileeula/US/en/GM/", links);
		Assert.Contains("WEBPRIVACY", links);
		Assert.Contains("WEBTERMS", links);
		// The shop is entered from the menu with entry value 0. The menu is started again before
		// Manual so the two loads stay apart.
		Run("press MainMenuUIController Invoke_Shop", "frames 1");
		Assert.Equal("Shop", Data.m_WillBeLoadSceneName);
		Assert.Equal(0, Data.m_whereIntoShop);
		Start("MainMenu");
		Run("press MainMenuUIController Invoke_Manual", "frames 1");
		Assert.Equal("Manual", Data.m_WillBeLoadSceneName);
	}

	[Fact]
	public void ManualShowsTheChosenCharacterAndGoesBackToTheLastList()
	{
		Start("Manual");
		// Choosing any enemy switches to the image panel and shows that enemy's image.
		Run("press ManualUIController Invoke_OpenChooseEnemyPanel", "press ManualUIController SetSelectEnemyType ENEMY_CRAZYFOLLOWER");
		Assert.Equal("panel ShowImagesPanel", Shown("m_pUIPanelManager"));
		Assert.Equal("sprites Image=ENEMY_CRAZYFOLLOWER", Shown("CharactorImage"));
		Run("press ManualUIController SetSelectEnemyType ENEMY_KING");
		Assert.Equal("sprites Image=ENEMY_KING", Shown("CharactorImage"));
		Run("press ManualUIController SetSelectEnemyType ENEMY_GIRL_ZOMBIE");
		Assert.Equal("sprites Image=ENEMY_GIRL_ZOMBIE", Shown("CharactorImage"));
		Assert.NotEqual(ENEMY_TYPE.ENEMY_NONE, Get<ManualUIController>("ManualUIController").m_CurrentSelectEnemy);
		// Going back from an image returns to the list it came from: the enemy list after an
		// enemy, the helper list after a helper.
		Run("press ManualUIController Invoke_OpenChoosePanel");
		Assert.Equal("panel ChooseEnemyPanel", Shown("m_pUIPanelManager"));
		Run("press ManualUIController Invoke_OpenChooseNPCPanel", "press ManualUIController SetSelectNPCType NPC_HEDGEHOG", "press ManualUIController Invoke_OpenChoosePanel");
		Assert.Equal("panel ChooseNPCPanel", Shown("m_pUIPanelManager"));
		Assert.Equal("sprites Image=NPC_HEDGEHOG", Shown("CharactorImage"));
		// The type list is the top of the manual, and Main menu leaves for MainMenu.
		Run("press ManualUIController Invoke_OpenChooseTypePanel");
		Assert.Equal("panel ChooseTypePanel", Shown("m_pUIPanelManager"));
		Run("press ManualUIController Invoke_MainMenu", "frames 1");
		Assert.Equal("MainMenu", Data.m_WillBeLoadSceneName);
	}

	/// <summary>A time server on this machine answering the date it is given.</summary>
	static string s_Date;
	/// <summary>
	/// Asks the system for a free loopback port by binding a listener to port 0 and releasing it,
	/// then serves HTTP on that port. A background thread answers each request with s_Date as UTF-8
	/// text, read at the time of the request, so a later change to s_Date reaches the next login.
	/// The thread ends when GetContext throws after the listener stops. The environment variable
	/// sends the game's time request here, and the caller disposes the listener.
	/// </summary>
	static HttpListener Server()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		// IsBackground keeps this thread from holding the test process open.
		new Thread(() =>
		{
			while (listener.IsListening)
			{
				try
				{
					HttpListenerContext c = listener.GetContext();
					byte[] body = Encoding.UTF8.GetBytes(s_Date);
					c.Response.OutputStream.Write(body, 0, body.Length);
					c.Response.Close();
				}
				catch (Exception) { return; }
			}
		}) { IsBackground = true }.Start();
		Environment.SetEnvironmentVariable("DAILY_TIME_URL", "http://127.0.0.1:" + port + "/date");
		return listener;
	}

	/// <summary>
	/// The date is set first, then the splash is replayed with level 2 selected so that it ends in
	/// the main menu. Eight seconds is enough for the splash and the time request.
	/// </summary>
	static void Login(string date)
	{
		s_Date = date;
		Start("Logo");
		Data.m_CurrentSelectLevel = 2;
		Run("wait 8");
		Assert.Equal("MainMenu", Engine.LoadedLevel);
	}

	[Fact]
	public void DailyLoginDrawsKeepsAndRestartsTheStreak()
	{
		using (HttpListener server = Server())
		{
			// The first login of a streak draws five items and keeps the daily panel up, so a Play
			// press is ignored.
			Login("2026-12-14");
			Assert.True(DailyLoginPlugin.m_pIns.isDailyLogin);
			Assert.Equal(1, DailyLoginPlugin.m_pIns.m_continueLoginNumber);
			// The first draw is cloned so the next day's items can be compared with it. Each drawn
			// string, without its dashes, has lengths 1, 1, 2, 2 and 3 in order.
			string[] drawn = (string[])DailyLoginPlugin.m_pIns.m_dailyItem.Clone();
			Assert.Equal(new[] { 1, 1, 2, 2, 3 }, Array.ConvertAll(drawn, d => d.Replace("-", "").Length));
			Assert.DoesNotContain("explore", Run("press MainMenuUIController Invoke_Play"));
			int gold = Data.m_GlobleMoney, gems = Data.m_GlobleGem;
			// Exchanging adds 200 gold when the first item is "-3", or 5 gems when it is "1", and
			// ends the daily login. The panel is gone 1.5 s later.
			Run("press DailyLoginPlugin Invoke_Exchange");
			Assert.Equal(gold + (drawn[0] == "-3" ? 200 : 0), Data.m_GlobleMoney);
			Assert.Equal(gems + (drawn[0] == "1" ? 5 : 0), Data.m_GlobleGem);
			Assert.False(DailyLoginPlugin.m_pIns.isDailyLogin);
			Assert.StartsWith("text \"x", Shown(drawn[0] == "1" ? "Pic_Gem_5Number" : "Pic_Gold_200Number"));
			Assert.Null(Run("wait 1.5", "show").Contains("m_DailyPanel") ? "panel still shown" : null);

			// Logging in again on the same date gives no second reward.
			Login("2026-12-14");
			Assert.False(DailyLoginPlugin.m_pIns.isDailyLogin);

			// The next day continues the streak at 2 with the same five items. Its exchange leaves
			// the three item counts unchanged, and the money is written to the saved profile.
			Login("2026-12-15");
			Assert.True(DailyLoginPlugin.m_pIns.isDailyLogin);
			Assert.Equal(2, DailyLoginPlugin.m_pIns.m_continueLoginNumber);
			Assert.Equal(drawn, DailyLoginPlugin.m_pIns.m_dailyItem);
			int items = Data.ItemIceNum + Data.ItemBombNum + Data.ItemAwakeNum;
			Run("press DailyLoginPlugin Invoke_Exchange");
			Assert.Equal(items, Data.ItemIceNum + Data.ItemBombNum + Data.ItemAwakeNum);
			Assert.Contains("\"m_GlobleMoney\":" + Data.m_GlobleMoney, PlayerPrefs.GetString(ProfileManager.SaveFile));

			// Skipping a day resets the streak to 1, and the reset is stored in PlayerPrefs too.
			Login("2026-12-17");
			Assert.Equal(1, DailyLoginPlugin.m_pIns.m_continueLoginNumber);
			Assert.Equal("1", PlayerPrefs.GetInt("ContinueLoginNumber").ToString());
		}
	}

	[Fact]
	public void NoDailyLoginWithoutANetworkDate()
	{
		// With no date served, the time result is not Internet, no daily login happens and Play
		// works at once.
		Start("Logo");
		Data.m_CurrentSelectLevel = 2;
		Run("wait 8");
		Assert.NotEqual(INTERNET_TIME_RESULT.Internet, DailyTime.m_pIns.m_getInternetTimeResult);
		Assert.False(DailyLoginPlugin.m_pIns.isDailyLogin);
		Assert.Contains("explore", Run("press MainMenuUIController Invoke_Play"));
	}
}
