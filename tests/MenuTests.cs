/*
 * Drives the main menu, tutorial, shop, billing, ads, social buttons, launch pop-ups and pause
 * panel through the session's text commands, and checks the results through saved prefs, printed
 * host lines and the on-screen control list. Each test launches and waits three seconds before its
 * first click. A "quit" followed by another Launch restarts the game on the same data folder, so
 * whatever was saved carries over. Billing answers unpaid until a test sets AnswersPaid, which the
 * base class turns off again on dispose.
 */
using UnityEngine;
using Xunit;

/// <summary>Sound, Play, the shop, remove ads, social and the pause panel.</summary>
public class MenuTests : GameTest
{
	static string SoundIcon { get { return MainUI_Controller.Instance.Icon_Sound.GetComponent<dfSprite>().SpriteName; } }
	static AudioSource Music { get { return MusicManager.Instance.GetComponent<AudioSource>(); } }

	/// <summary>
	/// The coin count is set before the shop opens so that its labels show it, and the one-second
	/// wait follows the click before anything is checked.
	/// </summary>
	void OpenShop(int coins)
	{
		GameManager.Instance.SetCoinCount(coins);
		Run("click MainUI OnClick_ShopButton", "wait 1");
	}

	[Fact]
	public void TheSoundButtonFlipsTheSavedStateTheIconTheEffectsAndTheMusicAcrossARestart()
	{
		Launch("wait 3");
		Assert.True(Music.isPlaying);
		Run("click MainUI OnClick_SoundButton");
		Assert.Equal(1, Pref("SoundDisabled"));
		Assert.Equal("Icon_SoundOFF", SoundIcon);
		Assert.False(Music.isPlaying);

		// The second Launch starts a fresh session on this test's Data folder, so SoundDisabled =
		// 1 must be read back and applied at start.
		Run("quit");
		Launch("wait 3");
		Assert.Equal("Icon_SoundOFF", SoundIcon);
		Assert.False(Music.isPlaying);
		// With sound disabled, asking for the jump sound prints nothing.
		SoundManager.Instance.Play_JumpSound();
		Assert.False(Printed("Snd_Jump"));

		Run("click MainUI OnClick_SoundButton");
		Assert.Equal(0, Pref("SoundDisabled"));
		Assert.Equal("Icon_SoundON", SoundIcon);
		Assert.True(Music.isPlaying);
	}

	[Fact]
	public void PlayOpensTheTutorialWhoseContinueStartsTheRunAndChecksTheDailyMission()
	{
		// The daily-mission check is made while online; the session is switched offline again
		// before Continue.
		Launch("online", "wait 3", "click MainUI OnClick_PlayButton");
		Assert.True(OnScreen("Tutorials/Btn_Continue"));
		Assert.False(OnScreen("MainUI"));
		Assert.False(GameManager.Instance.IsPlayerRunning);
		Assert.True(Mgr_DailyMissions.Instance.isDailyMissionOn());

		Run("offline", "click Tutorials OnClick_Continue", "wait 0.5");
		Assert.False(OnScreen("Tutorials"));
		Assert.True(GameManager.Instance.IsPlayerRunning);
		Assert.True(CinematicManager.Instance.PlayerCamera.gameObject.activeInHierarchy);
		Assert.True(Printed("Ads: bottom banner shown"));
		Assert.Equal(1, GameManager.Instance.TutorialsShownCount());
		Assert.False(Mgr_DailyMissions.Instance.isDailyMissionOn());
	}

	[Fact]
	public void TheTutorialOpensForTheFirstThreePlaysThenPlayStartsTheRunAtOnce()
	{
		Launch("wait 3");
		for (int i = 1; i <= 3; i++)
		{
			Run("click MainUI OnClick_PlayButton");
			Assert.True(OnScreen("Tutorials"));
			Run("click Tutorials OnClick_Continue");
			// The run is ended directly through GameOver, and the game-over panel's main-menu
			// button brings the menu back, so the count after each pass equals that pass number.
			GameManager.Instance.GameOver();
			Run("click GameOver OnClick_MainMenu");
			Assert.Equal(i, GameManager.Instance.TutorialsShownCount());
		}
		// On the fourth Play, with three tutorials shown, the run starts with no tutorial panel.
		Run("click MainUI OnClick_PlayButton");
		Assert.False(OnScreen("Tutorials"));
		Assert.True(GameManager.Instance.IsPlayerRunning);
	}

	[Fact]
	public void TheShopSellsALevelForExactlyItsPriceAndSendsAPlayerShortOfCoinsToBuyThem()
	{
		Launch("wait 3");
		// 500 coins is exactly the first magnet level, so the purchase leaves 0 coins, and the
		// label then shows the next price of 1500.
		OpenShop(500);
		Assert.True(OnScreen("Shop/Lbl_Coin_Magnet: \"500\""));
		Assert.True(OnScreen("Shop/Lbl_Coin_AidKit: \"250\""));
		Assert.True(OnScreen("Shop/Mission_Parent_2/Lbl_Coin: \"1800\""));
		Assert.True(OnScreen("Shop/Lbl_TotalCoins: \"500\""));
		Run("click Shop OnClick_MagnetBuy", "wait 0.1");
		Assert.Equal(1, Pref("PU_MagnetLevel"));
		Assert.Equal(0, GameManager.Instance.GetTotalCoins());
		Assert.True(OnScreen("Shop/Lbl_Coin_Magnet: \"1500\""));
		Assert.True(OnScreen("Shop/Lbl_TotalCoins: \"0\""));
		Assert.True(OnScreen("Shop/PL_Magnet/Slot_01: sprite Bead_LevelUp"));
		Assert.False(OnScreen("BuyCoins"));

		// With 0 coins the second purchase keeps the level at 1 and opens the buy-coins panel
		// instead.
		Run("click Shop OnClick_MagnetBuy");
		Assert.Equal(1, Pref("PU_MagnetLevel"));
		Assert.True(OnScreen("BuyCoins/Lbl_NotEnoughCoins"));

		Run("click BuyCoins OnClick_BuyCoins");
		Assert.True(Printed("Billing: purchase of coins_5000 asked, answered unpaid"));
		Assert.Equal(0, GameManager.Instance.GetTotalCoins());
		// Once billing answers paid, the same click adds the 5000-coin pack: 0 becomes 5000.
		PhoneServices.Billing.AnswersPaid = true;
		Run("click BuyCoins OnClick_BuyCoins", "click BuyCoins OnClick_Close");
		Assert.Equal(5000, GameManager.Instance.GetTotalCoins());
		Assert.False(OnScreen("BuyCoins"));

		// Watching the reward video adds 100 coins: 5000 becomes 5100.
		Run("click Shop OnClick_FreeCoins");
		Assert.True(Printed("Ads: reward video shown and watched"));
		Assert.Equal(5100, GameManager.Instance.GetTotalCoins());
	}

	[Fact]
	public void PowerUpLevelsCost500To30000AndTheButtonReadsFullAtFive()
	{
		Launch("wait 3");
		// 45000 is the sum of the five level prices, so five purchases use up every coin and the
		// sixth level never exists.
		OpenShop(500 + 1500 + 3000 + 10000 + 30000);
		for (int i = 0; i < 5; i++) Run("click Shop OnClick_TurboBuy");
		Assert.Equal(5, Pref("PU_TurboLevel"));
		Assert.Equal(0, GameManager.Instance.GetTotalCoins());
		Assert.True(OnScreen("Shop/Btn_Buy_Turbo: [Full]"));
		Assert.False(GameObject.Find("Btn_Buy_Turbo").GetComponent<dfButton>().IsEnabled);
		Assert.False(OnScreen("Shop/Lbl_Coin_Turbo"));
	}

	[Fact]
	public void AHealthKitCosts250ThenFiveHundredAKitOwned()
	{
		Launch("wait 3");
		// 1749 coins: the first kit costs 250 and the second 500 (one kit owned), which leaves
		// 999; the third would cost 1000 with two kits owned, so it falls one coin short and opens
		// the buy-coins panel.
		OpenShop(250 + 500 + 999);
		Run("click Shop OnClick_AidKitBuy", "click Shop OnClick_AidKitBuy");
		Assert.Equal(2, GameManager.Instance.GetTotalKeys());
		Assert.Equal(999, GameManager.Instance.GetTotalCoins());
		Run("click Shop OnClick_AidKitBuy");
		Assert.Equal(2, GameManager.Instance.GetTotalKeys());
		Assert.True(OnScreen("BuyCoins"));
	}

	[Fact]
	public void RemoveAdsChangesNothingWhileBillingAnswersUnpaidAndStopsAdsOncePaid()
	{
		Launch("wait 3", "click MainUI OnClick_Remove_Ads");
		Assert.True(Printed("Billing: purchase of remove_ads asked, answered unpaid"));
		Assert.Equal(0, GameManager.Instance.getAdsFree());
		Assert.True(OnScreen("MainUI/Btn_Remove_Ads"));

		PhoneServices.Billing.AnswersPaid = true;
		Run("click MainUI OnClick_Remove_Ads");
		Assert.Equal(1, GameManager.Instance.getAdsFree());
		Assert.False(OnScreen("MainUI/Btn_Remove_Ads"));

		Run("quit");
		Launch("wait 3");
		Assert.False(OnScreen("MainUI/Btn_Remove_Ads"));
		Assert.False(Printed("Ads:"));
	}

	[Fact]
	public void TheMainMenuReachesTheLeaderboardFacebookRatingAndSharing()
	{
		Launch("wait 3", "click MainUI OnClick_LeaderBoard", "click MainUI OnClick_FB_Like_Us", "click MainUI OnClick_Rate_App", "click MainUI OnClick_ShareButton");
		Assert.True(Printed("Leaderboard: shown"));
		Assert.True(Printed("Facebook: open page"));
		Assert.True(Printed("App store: rating page opened"));
		Assert.True(Printed("Sharing: text"));
	}

	[Fact]
	public void EveryFifthLaunchShowsTheNextUserPopUpInTurn()
	{
		// Launches one to four each quit straight from the main menu; the fifth launch is the
		// first to show a pop-up.
		for (int i = 1; i <= 4; i++) Launch("wait 3", "quit");
		Assert.True(OnScreen("MainUI/Btn_Play"));
		Launch("wait 3");
		Assert.True(OnScreen("UserPopUp/UI_UPU_1"));
		Assert.False(OnScreen("MainUI"));
		// The saved best score is set just before sharing, so the shared text carries 1234.
		PlayerPrefs.SetInt("MaxScore", 1234);
		Run("click UserPopUp OnClick_ShareHighScoreOnFB");
		Assert.True(Printed("Facebook: share \"My best score is 1234."));
		Assert.False(OnScreen("UserPopUp"));
		Assert.True(OnScreen("MainUI/Btn_Play"));

		Run("quit");
		// Launches six to nine pass without a pop-up, and the tenth shows the second one in turn.
		for (int i = 6; i <= 9; i++) Launch("wait 3", "quit");
		Launch("wait 3");
		Assert.True(OnScreen("UserPopUp/UI_UPU_2"));
	}

	[Fact]
	public void GameManagerShowsAndHidesThePausePanel()
	{
		Launch("wait 3");
		GameManager.Instance.ShowHide_PauseUI(true);
		Assert.True(OnScreen("PauseUI/Lbl_Paused"));
		GameManager.Instance.ShowHide_PauseUI(false);
		Assert.False(OnScreen("PauseUI"));
	}
}
