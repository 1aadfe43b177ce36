/*
 * Checks the mission system end to end by driving the game through scripted commands and reading
 * PlayerPrefs, on-screen labels and printed log lines. Mission progress is pushed straight into
 * PlayerPrefs keys, and each test then waits so the managers can react with popups, set changes,
 * the multiplier and shop prices. The daily mission tests move the saved completion date back by
 * days to steer whether the day's step is open, continuing or restarted. Launch, StartRun and Run
 * set each test's timeline, so the waits between assertions mark when each effect is expected.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Missions and daily missions, and the death sounds, pooled trains and shuffle they rest on.</summary>
public class MissionTests : GameTest
{
	/// <summary>
	/// PlayerPrefs key holding the date of the last finished daily step; tests write yesterday or
	/// two days ago into it to steer the chain.
	/// </summary>
	const string DateKey = "KEY_MISSION_COMPLETED_DATE";

	/// <summary>
	/// Gives today shifted by the given days in yyyy-MM-dd, the same form the game stores under
	/// DateKey, so Day(-1) is yesterday.
	/// </summary>
	static string Day(int daysFromToday) { return DateTime.Today.AddDays(daysFromToday).ToString("yyyy-MM-dd"); }

	/// <summary>
	/// Reads the text of the popup's PopUp_Label child, which holds the popup's message.
	/// </summary>
	static string PopUpText(Transform popUp) { return popUp.Find("PopUp_Label").GetComponent<dfLabel>().Text; }

	void ShowMissions()
	{
		// Ends the run, then goes from game over to the main menu and opens the missions panel,
		// waiting a second after each step so the panels are up before the caller asserts.
		GameManager.Instance.GameOver();
		Run("click GameOver OnClick_MainMenu", "wait 1", "click MainUI OnClick_MissionButton", "wait 1");
	}

	[Fact]
	public void CoinsCountTowardSetZeroAndTheMissionsPanelShowsWhatRemains()
	{
		StartRun();
		Run("wait 2.5");
		int coins = GameManager.Instance.RunCoins;
		Assert.True(coins > 0);
		ShowMissions();
		// Remaining is 400 minus what this run collected, so three coins would read 397 remaining.
		Assert.True(OnScreen("MissionUI/MissionSet/Mission_01/Mission_Label: \"Collect 400 coins in total. " + (400 - coins) + " remaining\""));
		Assert.True(OnScreen("MissionUI/MissionSet/Mission_01/Mission_PG"));
		// Still the full 1000 because one-run counts are zeroed on the way back to the menu, as
		// the test further down shows.
		Assert.True(OnScreen("MissionUI/MissionSet/Mission_03/Mission_Label: \"Score 1,000 points in one run. 1000 remaining\""));
		Assert.True(OnScreen("MissionUI/MissionSet/LBL_NxtScoreLevel: \"Missions to Level up - x2\""));
	}

	[Fact]
	public void ACompletedMissionSlidesItsPopupInHoldsItTwoSecondsAndSlidesItOut()
	{
		Launch("wait 3");
		// Setting the count to its target finishes mission A of the first set with no run in play;
		// the manager notices within the next half second.
		PlayerPrefs.SetInt("M01_TotalCoins_400", 400);
		dfPanel popUp = Mgr_Missions.Instance.MissionPopUp.GetComponent<dfPanel>();
		Run("wait 0.5");
		Assert.Equal("Collect 400 Coins complete.", PopUpText(popUp.transform));
		// The popup rests at y 0 while shown and at y 250 when hidden: in by 0.5 s, still shown at
		// 2.0 s, gone by 3.0 s.
		Assert.Equal(0f, popUp.Position.y);
		Run("wait 1.5");
		Assert.True(OnScreen("MissionPopUp/PopUp_Label"));
		Run("wait 1");
		Assert.Equal(250f, popUp.Position.y);
		Assert.False(OnScreen("MissionPopUp"));
		// MC_<set>_<slot> flags a finished mission; set 0, slot A here.
		Assert.Equal(1, Pref("MC_0_A"));

		Run("click MainUI OnClick_MissionButton", "wait 1");
		Assert.True(OnScreen("MissionUI/MissionSet/Mission_01/Mission_Label: \"Collect 400 coins in total.\""));
		Assert.True(OnScreen("MissionUI/MissionSet/Mission_01/Misson_OK"));
		Assert.False(OnScreen("MissionUI/MissionSet/Mission_01/Mission_PG"));
	}

	[Fact]
	public void FinishingASetMovesToTheNextAndRaisesTheMultiplier()
	{
		Launch("wait 3");
		// Each of the first set's three missions is put at its target at once, so the whole set
		// finishes in one check.
		PlayerPrefs.SetInt("M01_TotalCoins_400", 400);
		PlayerPrefs.SetInt("M02_TotalPowerUps_01", 1);
		PlayerPrefs.SetInt("M03_SingleScores_1000", 1000);
		Run("wait 0.1");
		Assert.Equal(1, Mgr_Missions.Instance.MissionSet_Current);
		// The multiplier is one above the current set index, so set 1 gives x2 and the panel
		// promises x3 next.
		Assert.Equal(2, GameManager.Instance.Multiplier_Local);
		Run("click MainUI OnClick_MissionButton", "wait 1");
		Assert.True(OnScreen("MissionUI/MissionSet/Mission_01/Mission_Label: \"Jump 50 times in total. 50 remaining\""));
		Assert.True(OnScreen("MissionUI/MissionSet/LBL_NxtScoreLevel: \"Missions to Level up - x3\""));

		// The last set, finished by its mission A, leaves no current set; the shop still opens.
		Run("click MissionUI OnClick_BackButton", "wait 1");
		// With slots B and C of set 19 flagged done, set 19 closes as soon as its mission A
		// reaches its count.
		PlayerPrefs.SetInt("MC_19_B", 1);
		PlayerPrefs.SetInt("MC_19_C", 1);
		CompleteMissionSets(19);
		PlayerPrefs.SetInt("M58_TotalMagnets_20", 50);
		Run("wait 0.1", "click MainUI OnClick_ShopButton", "wait 1");
		// Twenty finished sets give a multiplier of 21, and the shop shows all three slots as
		// completed.
		Assert.Equal(21, GameManager.Instance.Multiplier_Local);
		Assert.True(OnScreen("Shop/Mission_Completed_3"));
	}

	[Fact]
	public void BackToTheMenuZeroesEveryOneRunCountAndKeepsTheTotals()
	{
		StartRun();
		PlayerPrefs.SetInt("M39_SingleShields_03", 3);
		PlayerPrefs.SetInt("M05_SingleCoins_250", 100);
		PlayerPrefs.SetInt("M04_TotalJumps_25", 7);
		GameManager.Instance.GameOver();
		Run("click GameOver OnClick_MainMenu");
		// One-run counts are zeroed on return to the menu, while the total-style count keeps its
		// 7.
		Assert.Equal(0, Pref("M39_SingleShields_03"));
		Assert.Equal(0, Pref("M05_SingleCoins_250"));
		Assert.Equal(7, Pref("M04_TotalJumps_25"));
	}

	[Fact]
	public void ASkipChargesItsPriceMarksTheMissionDoneAndTheLastOfASetLevelsUp()
	{
		Launch("wait 3");
		// Exactly the three first-set skip prices, 1500 + 1800 + 2000 = 5300, so the balance can
		// be traced to zero.
		GameManager.Instance.SetCoinCount(1500 + 1800 + 2000);
		Run("click MainUI OnClick_ShopButton", "wait 1", "click Shop OnClick_SkipMission_1");
		Assert.Equal(1, Pref("MC_0_A"));
		// 5300 − 1500 for skipping slot A leaves 3800.
		Assert.Equal(3800, GameManager.Instance.GetTotalCoins());
		Assert.True(OnScreen("Shop/Mission_Completed_1/Lbl_Completed"));
		Assert.False(OnScreen("Shop/Mission_Parent_1"));

		Run("click Shop OnClick_SkipMission_2", "click Shop OnClick_SkipMission_3");
		// The 1800 and 2000 skips use up the rest; the third skip closes the set and brings the
		// level-up popup, the banner hide and the power-up sound.
		Assert.Equal(0, GameManager.Instance.GetTotalCoins());
		Assert.Equal("Score Level Up - 2x Missions Complete", PopUpText(Mgr_Missions.Instance.MissionPopUp));
		Assert.True(Printed("Ads: top banner hidden"));
		Assert.True(Printed("plays Snd_PowerUp"));
		// After the level-up the first shop slot already holds set 1's mission A.
		Assert.True(OnScreen("Shop/Mission_Parent_1/Lbl_Mission: \"Jump 50 times in total.\""));
	}

	[Fact]
	public void ASkipWhileTheLevelUpPopupShowsLeavesLaterPopupsSlidingOutToTheStartsHiddenY()
	{
		Launch("wait 3");
		GameManager.Instance.SetCoinCount(10000);
		// The fourth skip comes half a second after the level-up popup appears, while it is still
		// showing; three seconds later the popup must have slid back out to y 250.
		Run("click MainUI OnClick_ShopButton", "wait 1", "click Shop OnClick_SkipMission_1", "click Shop OnClick_SkipMission_2",
			"click Shop OnClick_SkipMission_3", "wait 0.5", "click Shop OnClick_SkipMission_1", "wait 3");
		Assert.Equal(250f, Mgr_Missions.Instance.MissionPopUp.GetComponent<dfPanel>().Position.y);
		Assert.False(OnScreen("MissionPopUp"));
	}

	[Fact]
	public void SkipPricesRise200ASetUpToACapWithSurchargesForBAndC()
	{
		Launch("wait 3");
		CompleteMissionSets(14);
		// Price of slot A after fourteen sets is 4300; one more set adds only 100, to 4400, where
		// the rise stops.
		Assert.Equal(4300, Mgr_Missions.Instance.NextMissionSkipCoinCount(0));
		CompleteMissionSets(15);
		Assert.Equal(4400, Mgr_Missions.Instance.NextMissionSkipCoinCount(0));
		// Slot B costs 300 more than A and slot C 500 more: 4700 and 4900.
		Assert.Equal(4700, Mgr_Missions.Instance.NextMissionSkipCoinCount(1));
		Assert.Equal(4900, Mgr_Missions.Instance.NextMissionSkipCoinCount(2));
	}

	[Fact]
	public void TargetsFollowTheFiguresInTheMissionNames()
	{
		Launch("wait 3");
		// After eleven finished sets, the third slot shows set 11's mission C with its full
		// target.
		CompleteMissionSets(11);
		MissionUI_Controller.Instance.ShowHide_MissionMenu(true);
		Assert.True(OnScreen("MissionUI/MissionSet/Mission_03/Mission_Label: \"Jump 200 times in lane 1 & lane 4. 200 remaining\""));
		CompleteMissionSets(19);
		MissionUI_Controller.Instance.ShowHide_MissionMenu(true);
		Assert.True(OnScreen("MissionUI/MissionSet/Mission_01/Mission_Label: \"Pickup 50 magnet PowerUps. 50 remaining\""));
	}

	[Fact]
	public void BothDeathSoundsPlay()
	{
		Launch("wait 3");
		// Forty calls give both death sound variants their chance; each must be printed at least
		// once.
		for (int i = 0; i < 40; i++) SoundManager.Instance.Play_HitDeathSound();
		Assert.True(Printed("plays Snd_HitDeath_A"));
		Assert.True(Printed("plays Snd_HitDeath_B"));
	}

	[Fact]
	public void APooledSectionPutsItsTrain75AheadOfItsPlaceAtEachActivation()
	{
		Launch("wait 3");
		GameObject section = ObstacleManager.Instance.transform.Find("Section_00").gameObject;
		// Each pooled section holds exactly one train controller, found even while inactive.
		DynamicLocomotive_Controller loco = section.GetComponentsInChildren<DynamicLocomotive_Controller>(true).Single();
		for (int i = 0; i < 3; i++)
		{
			section.SetActive(false);
			section.SetActive(true);
			// On every reactivation the train sits at its rest z of −20 plus 75, that is 55,
			// instead of where it drove to before.
			Assert.Equal(-20f + 75f, loco.DynamicLocoObject.localPosition.z);
			// Activating the train and letting it move half a second makes the next reactivation
			// prove the position is reset, not carried over.
			loco.LocomotiveActivated = true;
			Run("wait 0.5");
		}
	}

	[Fact]
	public void ShufflingLoadedPrefabsMixesTheLastBandToo()
	{
		Launch("wait 3");
		ObstacleManager manager = ObstacleManager.Instance;
		// The shuffled prefab order lives in a private field, so it is read by reflection after
		// each reset.
		FieldInfo prefabs = typeof(ObstacleManager).GetField("ObstaclePrefabs", BindingFlags.Instance | BindingFlags.NonPublic);
		manager.InstantiateAndDestroyPrefabs = true;
		bool mixed = false;
		for (int i = 0; i < 20 && !mixed; i++)
		{
			manager.Reset_SO();
			UnityEngine.Object[] order = (UnityEngine.Object[])prefabs.GetValue(manager);
			// The first six entries stay among Section_00 to Section_05, ordered by ordinal name
			// comparison, in whatever order.
			Assert.All(order.Take(6), p => Assert.True(string.Compare(p.name, "Section_06", StringComparison.Ordinal) < 0));
			// The shuffle counts as mixed once slots 30 to 32 are not Section_30, 31, 32 in order;
			// up to twenty resets are tried.
			mixed = order.Skip(30).Take(3).Select(p => p.name).SequenceEqual(new[] { "Section_30", "Section_31", "Section_32" }) == false;
		}
		Assert.True(mixed);
	}

	[Fact]
	public void AStarCountsOnlineAndFinishingAStepPaysItsRewardWithAPopupOncePerDay()
	{
		StartRun("online");
		// Step 0 is one star short of its target of 10.
		PlayerPrefs.SetInt("Key_Save_Coins_0", 9);
		Mgr_DailyMissions.Instance.CheckIsTodaysMissionOn();
		AheadOfRunner(Active<Star_Controller>().First());
		Run("wait 0.3");
		// The star brings step 0 from 9 to 10, which pays 500 coins from a zero balance and stamps
		// today's date.
		Assert.Equal(10, Pref("Key_Save_Coins_0"));
		Assert.Equal(500, GameManager.Instance.GetTotalCoins());
		Assert.Equal("Day 1 Mission Complete, +500 coins added", PopUpText(Mgr_DailyMissions.Instance.MissionPopUp));
		Assert.Equal(Day(0), PlayerPrefs.GetString(DateKey, ""));

		// A further star on the same day is not counted toward step 1, and the daily mission reads
		// as off.
		GameManager.Instance.UpdateStarCount();
		Assert.Equal(0, Pref("Key_Save_Coins_1"));
		Assert.False(Mgr_DailyMissions.Instance.isDailyMissionOn());
	}

	[Fact]
	public void OfflineNoStarShowsAndNoneCounts()
	{
		StartRun("offline");
		// Offline runs spawn no stars, and a star count update leaves step 0 at zero.
		Assert.Empty(Active<Star_Controller>());
		GameManager.Instance.UpdateStarCount();
		Assert.Equal(0, Pref("Key_Save_Coins_0"));
	}

	[Fact]
	public void TheChainGoesOnTheNextDayAndRestartsAfterAMissedDay()
	{
		Launch("online", "wait 3");
		// Step 0 was finished yesterday, so today step 2 opens while step 1 shows done.
		PlayerPrefs.SetInt("Key_Save_Coins_0", 10);
		PlayerPrefs.SetString(DateKey, Day(-1));
		Run("click MainUI OnClick_MissionButton", "wait 1");
		Assert.True(Mgr_DailyMissions.Instance.isDailyMissionOn());
		Assert.True(OnScreen("MissionUI/DailyMissionSet/D_Mission_01/Mission_OK"));
		// The next step shows a countdown, and the label holds a time in hh:mm:ss.
		Assert.True(OnScreen("MissionUI/DailyMissionSet/D_Mission_02/Mission_CD"));
		Assert.Contains(Example.Session.OnScreen(), c => System.Text.RegularExpressions.Regex.IsMatch(c, "LBL_Next_Mission: \"\\( Complete mission in : \\d\\d:\\d\\d:\\d\\d \\)\""));

		// Back after a missed day: the chain restarts, and the first run's stars show and count.
		PlayerPrefs.SetString(DateKey, Day(-2));
		Run("quit");
		StartRun("online");
		Assert.Equal(0, Pref("Key_Save_Coins_0"));
		AheadOfRunner(Active<Star_Controller>().First());
		Run("wait 0.3");
		Assert.Equal(1, Pref("Key_Save_Coins_0"));
	}

	[Theory]
	[InlineData(0, 500, 0)]
	[InlineData(1, 0, 2)]
	[InlineData(2, 2000, 0)]
	[InlineData(3, 0, 4)]
	[InlineData(4, 5000, 0)]
	public void EachDailyStepPaysItsOwnReward(int step, int coins, int healthKits)
	{
		Launch("online", "wait 3");
		// Each earlier step i is filled to its target 10·(i + 1), and the step under test sits one
		// short; for step 2 that is 10, 20, then 29.
		for (int i = 0; i < step; i++) PlayerPrefs.SetInt("Key_Save_Coins_" + i, 10 * (i + 1));
		PlayerPrefs.SetInt("Key_Save_Coins_" + step, 10 * (step + 1) - 1);
		PlayerPrefs.SetString(DateKey, Day(-1));
		// Yesterday's date opens today's step before the single counted star completes it.
		Mgr_DailyMissions.Instance.CheckIsTodaysMissionOn();
		GameManager.Instance.UpdateStarCount();
		Assert.Equal(coins, GameManager.Instance.GetTotalCoins());
		Assert.Equal(healthKits, GameManager.Instance.GetTotalKeys());
		Assert.StartsWith("Day " + (step + 1) + " Mission Complete", PopUpText(Mgr_DailyMissions.Instance.MissionPopUp));
	}
}
