/*
 * Checks a run from the moment it starts: how sections are laid and recycled, how swipes move the
 * runner, and what coins, power-ups, barriers and trains do to counts, sounds and score. Tests
 * place items just ahead of the runner and wait set times, so each wait length marks when an
 * effect must have happened. Mission counts are read back from PlayerPrefs keys, after completing
 * enough sets that the mission being counted is in play. The last test follows game over through
 * sharing and back to a new run, checking that the runner, power-ups, camera and track are reset.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The run: track, controls, coins, power-ups, obstacles, score and game over.</summary>
public class RunTests : GameTest
{
	/// <summary>
	/// Z positions of all active sections, sorted ascending so they compare with a fixed layout.
	/// </summary>
	static float[] Laid()
	{
		return Active<ObstaclePrefab_Controller>().Select(s => s.transform.position.z).OrderBy(z => z).ToArray();
	}

	/// <summary>
	/// The power-up bar named ProgressBar_A, B or C under the power-up manager.
	/// </summary>
	static dfProgressBar Bar(string letter)
	{
		return PowerUp_Manager.Instance.transform.Find("ProgressBar_" + letter).GetComponent<dfProgressBar>();
	}

	/// <summary>Rolls an active power-up slot again until it holds the item.</summary>
	static PowerUp_Controller SlotHolding(string item)
	{
		PowerUp_Controller slot = Active<PowerUp_Controller>().First();
		while (slot.transform.Find(item) == null)
		{
			// Switching the slot off and on rolls its content again, and stepping one frame lets
			// the new content appear before the loop checks again.
			slot.gameObject.SetActive(false);
			slot.gameObject.SetActive(true);
			Host.Step();
		}
		return slot;
	}

	[Fact]
	public void SectionsAreLaidEndToEndFromZ25AndThosePassedAreTakenAway()
	{
		StartRun();
		// Four sections 72 apart, the first at z 25.
		Assert.Equal(new[] { 25f, 97f, 169f, 241f }, Laid());
		Run("wait 8.5");
		Assert.True(GameManager.Instance.IsPlayerRunning);
		// By 8.5 s the first section has been passed and removed, and a new one is laid 72 past
		// the last, at 313.
		Assert.Equal(new[] { 97f, 169f, 241f, 313f }, Laid());
	}

	[Fact]
	public void ASectionMirrorsOnEverySecondActivation()
	{
		StartRun();
		GameObject section = Active<ObstaclePrefab_Controller>().Last().gameObject;
		Transform slot = section.transform.Find("PowerUpSlot");
		section.SetActive(false);
		section.SetActive(true);
		float x = slot.position.x;
		section.SetActive(false);
		section.SetActive(true);
		// Two activations in a row mirror the section across x, so the slot's x flips sign.
		Assert.Equal(-x, slot.position.x);
	}

	[Fact]
	public void SwipesChangeLaneWithinTheFourJumpAndRollWithSoundsAndCountsAndBackQuits()
	{
		StartRun();
		// The counts checked below use the M46 and M47 keys, so fifteen sets are completed first
		// to put them in play.
		CompleteMissionSets(15);
		Run("swipe left", "swipe left");
		Assert.Equal(Player_Controller.LanePosition.Lane_1, Player_Controller.Instance.CurrentLane);
		// Four rights from lane 1 stop at lane 4; the swipe past the edge changes nothing.
		Run("swipe right", "swipe right", "swipe right", "swipe right", "wait 0.5");
		Assert.Equal(Player_Controller.LanePosition.Lane_4, Player_Controller.Instance.CurrentLane);
		Assert.Equal(3.75f, Runner.position.x);

		Run("swipe up", "wait 0.2");
		Assert.True(Runner.position.y > 1f);
		Assert.True(Printed("plays Snd_Jump"));
		Assert.Equal(1, Pref("M47_SingleJumps_60"));
		// A second jump while airborne is not counted, and the down swipe in the air turns it into
		// a counted roll.
		Run("swipe up", "swipe down");
		Assert.Equal(1, Pref("M47_SingleJumps_60"));
		Assert.True(Printed("plays Snd_Dodge"));
		Assert.Equal(1, Pref("M46_TotalScores_350"));
		Run("wait 0.1");
		// Within 0.1 s of rolling the runner is on the ground with its height scale halved.
		Assert.Equal(0f, Runner.position.y);
		Assert.Equal(0.5f, Runner.localScale.y);

		// A double tap held down is sent once.
		DoubleTaps taps = Runner.gameObject.AddComponent<DoubleTaps>();
		// One Began and two Stationary frames with a tap count of 2 must send OnDoubleTap once,
		// not once per frame.
		foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Stationary, TouchPhase.Stationary })
		{
			Host.Touch(new Touch { fingerId = 1, phase = phase, tapCount = 2 });
			Host.Step();
		}
		Assert.Equal(1, taps.Count);

		Run("back");
		Assert.True(Game.Quit);
	}

	class DoubleTaps : MonoBehaviour
	{
		public int Count;
		void OnDoubleTap() { Count++; }
	}

	[Fact]
	public void ATouchedCoinCountsForTheRunTheTotalAndTheMissionWithItsSoundAndHit()
	{
		StartRun();
		Run("wait 2");
		// One touched coin is counted for the run, the lifetime total and the coin mission alike.
		Assert.Equal(1, GameManager.Instance.RunCoins);
		Assert.Equal(1, Pref("TotalCoins"));
		Assert.Equal(1, Pref("M01_TotalCoins_400"));
		Assert.True(Printed("plays Snd_Coin at pitch 1.0"));
		Assert.True(Player_Controller.Instance.CoinHitEffect.activeSelf);
		// The coin hit effect switches off again within 0.3 s.
		Run("wait 0.3");
		Assert.False(Player_Controller.Instance.CoinHitEffect.activeSelf);
	}

	[Fact]
	public void AnArchHasSevenCoinsAndEachArchCoinRaisesThePitch()
	{
		StartRun();
		CoinChain_Controller arch = Active<CoinChain_Controller>().First();
		Coin_Controller[] coins = arch.GetComponentsInChildren<Coin_Controller>();
		Assert.Equal(7, coins.Length);
		Assert.All(coins, c => Assert.True(c.IsArchCoin));
		AheadOfRunner(arch);
		Run("wait 1");
		// A plain coin plays at pitch 1.0; hearing 1.1 shows the arch raised the pitch for its
		// later coins.
		Assert.True(Printed("plays Snd_Coin at pitch 1.1"));
		Assert.True(GameManager.Instance.RunCoins >= 4);
	}

	[Fact]
	public void AMagnetPullsInTheCoinsOfTheNextLane()
	{
		StartRun();
		PowerUp_Manager.Instance.Pickup_Magnet();
		Run("wait 2.2");
		// Without a magnet the runner has one coin after 2 s; with it at least four by 2.2 s.
		Assert.True(GameManager.Instance.RunCoins >= 4);
	}

	[Fact]
	public void APickedPowerUpStartsItsBarShowsItsEffectAndCountsForTheMission()
	{
		StartRun();
		AheadOfRunner(SlotHolding("Shield"));
		Run("wait 0.3");
		Assert.True(PowerUp_Manager.Instance.ShieldActive);
		Assert.True(Bar("A").IsVisible);
		// A shield bar runs for 10 with no upgrade level set.
		Assert.Equal(10f, Bar("A").MaxValue);
		Assert.Equal("Icon_Shield", Bar("A").transform.Find("Icon").GetComponent<dfSprite>().SpriteName);
		Assert.True(Runner.Find("ShieldFX").Find("Bubble").GetComponent<MeshRenderer>().enabled);
		Assert.True(Printed("plays Snd_PowerUp"));
		Assert.Equal(1, Pref("M02_TotalPowerUps_01"));
	}

	[Fact]
	public void BarsLastTenSecondsPlusTwoALevelAreReusedByTheirTypeAndTurboRunsTimeFaster()
	{
		Launch("wait 3");
		PlayerPrefs.SetInt("PU_MagnetLevel", 3);
		PowerUp_Manager.Instance.Pickup_Magnet();
		PowerUp_Manager.Instance.Pickup_Turbo();
		// Magnet level 3 gives 10 + 2·3 = 16; the turbo stays at 10 and speeds time to 1.1.
		Assert.Equal(16f, Bar("A").MaxValue);
		Assert.Equal(10f, Bar("B").MaxValue);
		Assert.Equal(1.1f, Time.timeScale);
		Assert.True(Runner.Find("TurboFX").gameObject.activeSelf);

		Run("wait 1");
		PowerUp_Manager.Instance.Pickup_Magnet();
		// A second magnet refills bar A to 16 rather than opening bar C.
		Assert.Equal(16f, Bar("A").Value);
		Assert.False(Bar("C").IsVisible);

		// At 10.2 s in total the turbo has ended and time is back to 1, while the 16-long magnet
		// still runs.
		Run("wait 9.2");
		Assert.False(PowerUp_Manager.Instance.TurboActive);
		Assert.False(Bar("B").IsVisible);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(PowerUp_Manager.Instance.MagnetActive);
	}

	[Fact]
	public void AHealthKitAddsOneWithItsPopup()
	{
		StartRun();
		AheadOfRunner(SlotHolding("FirstAid"));
		Run("wait 0.3");
		Assert.Equal(1, GameManager.Instance.GetTotalKeys());
		Assert.Equal("+1 HealthKit added", Mgr_DailyMissions.Instance.MissionPopUp.Find("PopUp_Label").GetComponent<dfLabel>().Text);
	}

	[Fact]
	public void ABarrierHitEndsTheRun()
	{
		StartRun();
		Run("swipe left", "wait 2.5");
		Assert.False(GameManager.Instance.IsPlayerRunning);
		Assert.True(Printed("plays Snd_HitDeath"));
		Assert.True(OnScreen("GameOver/Lbl_Score"));
	}

	[Fact]
	public void UnderAShieldAHitIsACountedStumble()
	{
		StartRun();
		// Stumbles count under M12, so three sets are completed to put it in play.
		CompleteMissionSets(3);
		PowerUp_Manager.Instance.Pickup_Shield();
		Run("swipe left", "wait 2.5");
		Assert.True(GameManager.Instance.IsPlayerRunning);
		Assert.True(Printed("plays Snd_Stumble"));
		Assert.Equal(1, Pref("M12_TotalStumbles_10"));
	}

	[Fact]
	public void AJumpOverABarrierIsCounted()
	{
		StartRun();
		// Barrier jumps count under M22, put in play by completing seven sets.
		CompleteMissionSets(7);
		Run("swipe left", "wait 1.9", "swipe up", "wait 0.5");
		Assert.True(GameManager.Instance.IsPlayerRunning);
		Assert.Equal(1, Pref("M22_TotalBarrierJumps_10"));
	}

	[Fact]
	public void ARollUnderAnOverheadBarrierIsCountedAndMetStandingItEndsTheRun()
	{
		StartRun();
		CompleteMissionSets(8);
		Transform section = ObstacleManager.Instance.transform.Find("Section_07");
		// Section_07 is switched on by hand so its overhead barrier can be placed in front of the
		// runner.
		section.gameObject.SetActive(true);
		Transform barrier = section.Find("Barriers").Find("OverheadBarrier");
		Run("swipe down");
		AheadOfRunner(barrier);
		Run("wait 0.3");
		Assert.True(GameManager.Instance.IsPlayerRunning);
		Assert.Equal(1, Pref("M26_TotalBarriers_10"));

		Run("wait 0.5");
		// The roll is over by now, so meeting the barrier standing ends the run, and the roll
		// count stays at 1.
		AheadOfRunner(barrier);
		Run("wait 0.3");
		Assert.False(GameManager.Instance.IsPlayerRunning);
		Assert.Equal(1, Pref("M26_TotalBarriers_10"));
	}

	[Fact]
	public void ATrainStartsMovingWhenTheRunnerReachesItsTrigger()
	{
		StartRun();
		DynamicLocomotive_Controller loco = null;
		// Polls every half second for up to 30 s until some train has been activated.
		for (int i = 0; i < 60 && loco == null; i++)
		{
			Run("wait 0.5");
			loco = Active<DynamicLocomotive_Controller>().FirstOrDefault(l => l.LocomotiveActivated);
		}
		Assert.NotNull(loco);
		// Activation must not come before the runner reaches the trigger, allowing one unit of
		// slack.
		Assert.True(Runner.position.z >= loco.m_Trigger.position.z - 1f);
		float z = loco.DynamicLocoObject.position.z;
		Run("wait 0.5");
		// 20 a second, or 22 under a turbo the runner may have picked up.
		Assert.InRange(z - loco.DynamicLocoObject.position.z, 9.9f, 11.1f);
	}

	[Fact]
	public void TheScoreGrowsWithDistanceTimesTheMultiplierDoubledBy2XAndTheBestIsSaved()
	{
		StartRun();
		Run("wait 1");
		// About 14.5 points a second at multiplier 1.
		Assert.InRange(GameManager.Instance.RunScore, 14, 15);
		CompleteMissionSets(1);
		Run("wait 1");
		// After one set the multiplier is 2, adding about 30 in the next second.
		Assert.InRange(GameManager.Instance.RunScore, 44, 45);
		PowerUp_Manager.Instance.Pickup_DoubleX();
		Run("wait 1");
		// DoubleX doubles that again to about 60 a second.
		Assert.InRange(GameManager.Instance.RunScore, 104, 105);

		Run("swipe left", "wait 1");
		Assert.False(GameManager.Instance.IsPlayerRunning);
		// The best score saved at death equals this run's score.
		Assert.Equal(GameManager.Instance.RunScore, GameManager.Instance.GetMaxScore());
	}

	[Fact]
	public void GameOverShowsTheRunSharesAScreenshotAndGoesBackToAMenuForANewRun()
	{
		StartRun();
		PowerUp_Manager.Instance.Pickup_Magnet();
		Run("wait 1", "swipe left", "wait 2");
		Assert.True(OnScreen("GameOver/Lbl_Score: \"" + GameManager.Instance.RunScore + "\""));
		Assert.True(OnScreen("GameOver/Lbl_Coins: \"" + GameManager.Instance.RunCoins + "\""));

		Run("click GameOver OnClick_Share", "wait 0.1");
		string shot = Directory.GetFiles(Data, "screen_*.png").Single();
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(shot).Take(4));
		Assert.True(Printed("Sharing: image " + shot));

		Run("click GameOver OnClick_MainMenu", "wait 0.1");
		Assert.False(OnScreen("GameOver"));
		Assert.True(OnScreen("MainUI/Btn_Play"));
		// Back at the menu the runner returns to its start, power-ups are cleared, and the four
		// sections are laid again from z 25.
		Assert.Equal(new Vector3(-1.25f, 0f, 0f), Runner.position);
		Assert.False(PowerUp_Manager.Instance.MagnetActive);
		Assert.True(CinematicManager.Instance.MainMenuCamera.gameObject.activeSelf);
		Assert.Equal(new[] { 25f, 97f, 169f, 241f }, Laid());

		Run("click MainUI OnClick_PlayButton", "wait 1");
		Assert.True(GameManager.Instance.IsPlayerRunning);
		// One second into the new run the runner is near z 15, to one decimal.
		Assert.Equal(15f, Runner.position.z, 1);
	}
}
