/*
 * Runs a chain of five star-collecting steps, one per day, and keeps each step's count and the
 * date of the last completion in PlayerPrefs. Start builds the step array and then asks
 * CheckIsTodaysMissionOn, which uses PluginManager's network and date checks, whether the current
 * step may count today. UpdateStarCount adds to that step and, on reaching its target, grants a
 * reward through GameManager and shows a sliding notice. LateUpdate animates the notice, and
 * UpdateDailyMissionValues fills a panel with per-step status sprites.
 */
using UnityEngine;

public class Mgr_DailyMissions : MonoBehaviour
{
	/// <summary>
	/// Awake sets this to the most recent instance, and other code reaches the missions through it.
	/// </summary>
	public static Mgr_DailyMissions Instance;

	/// <summary>
	/// One step of the chain. Total_Coins counts UpdateStarCount calls for the step, and the step
	/// is complete once it reaches Mission_Total_Coins_To_Collect.
	/// </summary>
	public struct DailyMissions
	{
		public string MissionName;
		public string PopUpText;
		public string Key_Save_Coins;
		public int Total_Coins;
		public bool IsMissionComplete;
		public bool IsMissionOn;
		public int Mission_Total_Coins_To_Collect;
	}

	/// <summary>
	/// Array order is chain order. Each step's count is saved under its own Key_Save_Coins.
	/// </summary>
	private DailyMissions[] DailyMissionSet;

	/// <summary>
	/// Index of the first incomplete step, as set by ReCheckMissionIndex, or 0 after a reset.
	/// </summary>
	private int MissionIndex;

	public Transform MissionPopUp;

	/// <summary>
	/// True only when the last CheckIsTodaysMissionOn found the network available and a non-empty
	/// date string for today.
	/// </summary>
	private bool IsDailyMissionOn = false;

	/// <summary>
	/// PlayerPrefs key holding today's date string from the moment a step was completed.
	/// </summary>
	private static string KEY_MISSION_COMPLETED_DATE = "KEY_MISSION_COMPLETED_DATE";

	/// <summary>
	/// The y positions between which the notice slides. PopUpTime is the 0 to 1 slide factor, and
	/// PopUpStartTime is when the notice finished sliding in.
	/// </summary>
	private float Pos_PopUp_Visible;
	private float Pos_PopUp_Hidden;	
	private float PopUpTime;
	private float PopUpStartTime;
	private bool IsPopUpVisible = false;

	/// <summary>
	/// Show slides in, Idle holds the notice up, Hide slides it out, and GONE stops all per-frame
	/// work.
	/// </summary>
	private enum PopUpState
	{
		Idle, Show, Hide, GONE,
	}

	private PopUpState PState = PopUpState.GONE;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// The array must exist before CheckIsTodaysMissionOn indexes it. The hidden position is read
	/// from where the panel sits in the scene, and the visible position is 250 less in y.
	/// </summary>
	void Start()
	{
		Construct_DailyMissions();

		CheckIsTodaysMissionOn();

		Pos_PopUp_Hidden = MissionPopUp.GetComponent<dfPanel>().Position.y;
		Pos_PopUp_Visible = Pos_PopUp_Hidden - 250;

	}

	/// <summary>
	/// Counts are loaded from PlayerPrefs here, but the complete flags stay false until
	/// ReCheckMissionIndex compares the counts with the targets.
	/// </summary>
	private void Construct_DailyMissions()
	{
		int TotalMissions = 5;
		DailyMissionSet = new DailyMissions[TotalMissions];

		DailyMissionSet[0].MissionName = "Collect 10 stars and Earn bonus 500 coins";
		DailyMissionSet[0].PopUpText = "Collect 10 stars and Earn bonus 500 coins.";
		DailyMissionSet[0].Key_Save_Coins = "Key_Save_Coins_0";
		DailyMissionSet[0].Total_Coins = PlayerPrefs.GetInt(DailyMissionSet[0].Key_Save_Coins, 0);
		DailyMissionSet[0].IsMissionComplete = false;
		DailyMissionSet[0].IsMissionOn = false;
		DailyMissionSet[0].Mission_Total_Coins_To_Collect = 10;

		DailyMissionSet[1].MissionName = "Collect 20 stars and Earn bonus 2 Healthkit";
		DailyMissionSet[1].PopUpText = "Collect 20 stars and Earn bonus 2 Healthkit.";
		DailyMissionSet[1].Key_Save_Coins = "Key_Save_Coins_1";
		DailyMissionSet[1].Total_Coins = PlayerPrefs.GetInt(DailyMissionSet[1].Key_Save_Coins, 0);
		DailyMissionSet[1].IsMissionComplete = false;
		DailyMissionSet[1].IsMissionOn = false;
		DailyMissionSet[1].Mission_Total_Coins_To_Collect = 20;

		DailyMissionSet[2].MissionName = "Collect 30 stars and Earn bonus 2000 coins";
		DailyMissionSet[2].PopUpText = "Collect 30 stars and Earn bonus 2000 coins.";
		DailyMissionSet[2].Key_Save_Coins = "Key_Save_Coins_2";
		DailyMissionSet[2].Total_Coins = PlayerPrefs.GetInt(DailyMissionSet[2].Key_Save_Coins, 0);
		DailyMissionSet[2].IsMissionComplete = false;
		DailyMissionSet[2].IsMissionOn = false;
		DailyMissionSet[2].Mission_Total_Coins_To_Collect = 30;

		DailyMissionSet[3].MissionName = "Collect 40 stars and Earn bonus 4 Healthkits";
		DailyMissionSet[3].PopUpText = "Collect 40 stars and Earn bonus 4 Healthkits.";
		DailyMissionSet[3].Key_Save_Coins = "Key_Save_Coins_3";
		DailyMissionSet[3].Total_Coins = PlayerPrefs.GetInt(DailyMissionSet[3].Key_Save_Coins, 0);
		DailyMissionSet[3].IsMissionComplete = false;
		DailyMissionSet[3].IsMissionOn = false;
		DailyMissionSet[3].Mission_Total_Coins_To_Collect = 40;


		DailyMissionSet[4].MissionName = "Collect 50 stars and Earn bonus 5000 coins";
		DailyMissionSet[4].PopUpText = "Collect 50 stars and Earn bonus 5000 coins.";
		DailyMissionSet[4].Key_Save_Coins = "Key_Save_Coins_4";
		DailyMissionSet[4].Total_Coins = PlayerPrefs.GetInt(DailyMissionSet[4].Key_Save_Coins, 0);
		DailyMissionSet[4].IsMissionComplete = false;
		DailyMissionSet[4].IsMissionOn = false;
		DailyMissionSet[4].Mission_Total_Coins_To_Collect = 50;
	}

	/// <summary>
	/// Only the GameObject is deactivated. PState is left as it is, so a slide already under way
	/// still moves the position.
	/// </summary>
	public void DisableMissionPopUp()
	{
		if (MissionPopUp.gameObject.activeSelf)
		{
			MissionPopUp.gameObject.SetActive(false);
		}
	}

	void LateUpdate()
	{
		ManagePopUpVisibility();
	}

	/// <summary>
	/// Each frame moves the slide factor by 3 × deltaTime, so at 60 fps it grows by about 0.05 and
	/// a slide takes about a third of a second. Lerp runs with the factor from before the
	/// increment, and Mathf.Lerp clamps it to 1. The frame that finds it at 1 or more therefore
	/// places the panel exactly on its target before the state changes.
	/// </summary>
	private void ManagePopUpVisibility()
	{

		if (MissionPopUp == null) return;

		if (PState == PopUpState.GONE)
		{
			return;
		}

		switch (PState)
		{

			case PopUpState.Show:

				Vector3 p1 = MissionPopUp.GetComponent<dfPanel>().Position;
				p1.y = Mathf.Lerp(Pos_PopUp_Hidden, Pos_PopUp_Visible, PopUpTime);
				MissionPopUp.GetComponent<dfPanel>().Position = p1;
				if (PopUpTime < 1.0f)
				{
					PopUpTime += Time.deltaTime * 3;
				}
				else
				{
					PopUpStartTime = Time.time;
					IsPopUpVisible = true;
					PState = PopUpState.Idle;
				}

				break;

			case PopUpState.Hide:

				Vector3 p2 = MissionPopUp.GetComponent<dfPanel>().Position;
				p2.y = Mathf.Lerp(Pos_PopUp_Visible, Pos_PopUp_Hidden, PopUpTime);
				MissionPopUp.GetComponent<dfPanel>().Position = p2;
				if (PopUpTime < 1.0f)
				{
					PopUpTime += Time.deltaTime * 3;
				}
				else
				{
					PState = PopUpState.GONE;
					IsPopUpVisible = false;
				}

				break;
		}

		// The hold counts from PopUpStartTime, set when the slide in ends. After 2 seconds up, a
		// hide starts. "Null" is only a placeholder argument, because hides ignore Message.
		if (IsPopUpVisible && (Time.time > PopUpStartTime + 2.0f))
		{
			ShowOrHidePopUp(PopUpState.Hide, "Null");
			IsPopUpVisible = false;
		}
	}

	private void ShowOrHidePopUp(PopUpState Visibility, string Message)
	{
		// Every call restarts the slide from its beginning, and the hold of a notice still up ends
		// with it. The label text is changed only when showing, so a hide ignores Message.
		PopUpTime = 0;
		IsPopUpVisible = false;

		PState = Visibility;

		if (MissionPopUp != null && PState == PopUpState.Show)
		{
			MissionPopUp.gameObject.SetActive(true);

			MissionPopUp.FindChild("PopUp_Label").GetComponent<dfLabel>().Text = Message;
		}
	}

	/// <summary>
	/// Recomputes every step's complete flag from the saved counts and points MissionIndex at the
	/// first incomplete step. For example, saved counts 10, 20, 5, 0, 0 give index 2. When every
	/// step is complete, the second loop never assigns, so the index stays 0. Because the last step
	/// is complete, all steps are then reset. A complete last step with an incomplete first step
	/// also resets.
	/// </summary>
	private void ReCheckMissionIndex()
	{
		MissionIndex = 0;
		for (int i = 0; i < DailyMissionSet.Length; i++)
		{
			DailyMissionSet[i].Total_Coins = PlayerPrefs.GetInt(DailyMissionSet[i].Key_Save_Coins, 0);

			if (DailyMissionSet[i].Total_Coins >= DailyMissionSet[i].Mission_Total_Coins_To_Collect)
			{
				DailyMissionSet[i].IsMissionComplete = true;
			}
			else
			{
				DailyMissionSet[i].IsMissionComplete = false;
			}
		}


		for (int i = 0; i < DailyMissionSet.Length; i++)
		{
			if (!DailyMissionSet[i].IsMissionComplete)
			{
				MissionIndex = i;
				break;
			}
		}

		if (MissionIndex == 0 && DailyMissionSet[DailyMissionSet.Length - 1].IsMissionComplete)
		{
			Reset_All_Missions();
		}
	}

	/// <summary>
	/// The order of checks decides the result. No network leaves every step's on flag untouched. A
	/// stored completion date equal to today switches the current step off. An empty stored date,
	/// or being at the first step, switches it on. Otherwise the chain goes on if PluginManager's
	/// isDateAfter accepts the stored date. If it does not, everything resets and the first step is
	/// switched on. Only the current step's flag is ever set.
	/// </summary>
	public void CheckIsTodaysMissionOn()
	{
		ReCheckMissionIndex();

		string LastStoredDate = PlayerPrefs.GetString(KEY_MISSION_COMPLETED_DATE, string.Empty);
		string TodaysDateStr = PluginManager.Instance.getTodaysDateStr();
		IsDailyMissionOn = PluginManager.Instance.isNetwrokAvailable();
		if (!IsDailyMissionOn)
		{
			return;
		}

		// TodaysDateStr is used only for this emptiness check. The date comparisons are done
		// inside PluginManager.
		if (TodaysDateStr.Length == 0)
		{
			IsDailyMissionOn = false;
			return;
		}

		if (PluginManager.Instance.isDateEquals(LastStoredDate))
		{
			DailyMissionSet[MissionIndex].IsMissionOn = false;
			return;
		}

		if (LastStoredDate.Length == 0 || MissionIndex == 0)
		{
			DailyMissionSet[MissionIndex].IsMissionOn = true;
		}
		else if (PluginManager.Instance.isDateAfter(LastStoredDate))
		{
			DailyMissionSet[MissionIndex].IsMissionOn = true;
		}
		else
		{
			Reset_All_Missions();
			DailyMissionSet[MissionIndex].IsMissionOn = true;
		}
	}

	private void Reset_All_Missions()
	{
		// The saved and the in-memory counts are zeroed together, so the first step can count at once.
		MissionIndex = 0;
		for (int i = 0; i < DailyMissionSet.Length; i++)
		{
			PlayerPrefs.SetInt(DailyMissionSet[i].Key_Save_Coins, 0);
			DailyMissionSet[i].Total_Coins = 0;
			DailyMissionSet[i].IsMissionComplete = false;
		}
	}

	public void Reset_SO()
	{
	}

	/// <summary>
	/// Each accepted call adds one to the current step and saves it at once. For step 1, with a
	/// target of 20, the twentieth call completes it. Today's date is then stored, the reward is
	/// granted, and CheckIsTodaysMissionOn moves to the next step. That step finds today's date
	/// stored and is switched off until another day.
	/// </summary>
	public void UpdateStarCount()
	{
		if (!IsDailyMissionOn) return;

		if (!DailyMissionSet[MissionIndex].IsMissionOn) return;

		if (DailyMissionSet[MissionIndex].IsMissionComplete) return;

		DailyMissionSet[MissionIndex].Total_Coins++;
		PlayerPrefs.SetInt(DailyMissionSet[MissionIndex].Key_Save_Coins, DailyMissionSet[MissionIndex].Total_Coins);

		if (DailyMissionSet[MissionIndex].Total_Coins >= DailyMissionSet[MissionIndex].Mission_Total_Coins_To_Collect)
		{
			DailyMissionSet[MissionIndex].IsMissionComplete = true;
			PlayerPrefs.SetString(KEY_MISSION_COMPLETED_DATE, PluginManager.Instance.getTodaysDateStr());

			RewardUserWithBonus(MissionIndex);

			CheckIsTodaysMissionOn();
		}
	}

	/// <summary>
	/// The index selects the reward: 0, 2 and 4 add 500, 2000 and 5000 to the coin total. 1 and 3
	/// add 2 and 4 to the total read by GetTotalKeys. Each branch then calls CloseDailyMissionData
	/// and shows its notice.
	/// </summary>
	private void RewardUserWithBonus(int missionCompletedIndex)
	{
		if (missionCompletedIndex == 0)
		{
			int totalCoin;
			totalCoin = GameManager.Instance.GetTotalCoins(); 
			totalCoin += 500;
			GameManager.Instance.SetCoinCount(totalCoin);
			GameManager.Instance.CloseDailyMissionData();
			ShowOrHidePopUp(PopUpState.Show, "Day 1 Mission Complete, +500 coins added");
		}
		else if (missionCompletedIndex == 1)
		{
			int totalHealthKit;
			totalHealthKit = GameManager.Instance.GetTotalKeys(); 
			totalHealthKit += 2;
			GameManager.Instance.SetKeyCount(totalHealthKit);
			GameManager.Instance.CloseDailyMissionData();
			ShowOrHidePopUp(PopUpState.Show, "Day 2 Mission Complete. +2 Healthkit added");
		}
		else if (missionCompletedIndex == 2)
		{
			int totalCoin;
			totalCoin = GameManager.Instance.GetTotalCoins(); 
			totalCoin += 2000;
			GameManager.Instance.SetCoinCount(totalCoin);
			GameManager.Instance.CloseDailyMissionData();
			ShowOrHidePopUp(PopUpState.Show, "Day 3 Mission Complete. +2000 coins added");
		}
		else if (missionCompletedIndex == 3)
		{
			int totalHealthKit;
			totalHealthKit = GameManager.Instance.GetTotalKeys(); 
			totalHealthKit += 4;
			GameManager.Instance.SetKeyCount(totalHealthKit);
			GameManager.Instance.CloseDailyMissionData();
			ShowOrHidePopUp(PopUpState.Show, "Day 4 Mission Complete. +4 Healthkit added");
		}
		else if (missionCompletedIndex == 4)
		{
			int totalCoin;
			totalCoin = GameManager.Instance.GetTotalCoins(); 
			totalCoin += 5000;
			GameManager.Instance.SetCoinCount(totalCoin);
			GameManager.Instance.CloseDailyMissionData();
			ShowOrHidePopUp(PopUpState.Show, "Day 5 Mission Complete. +5000 coins added");
		}
		else 
		{
		}
	}

	/// <summary>
	/// Follows the same GameManager path as a step reward, but adds one and is not tied to any
	/// mission step.
	/// </summary>
	public void AddHealthKit()
	{
			int totalHealthKit;
			totalHealthKit = GameManager.Instance.GetTotalKeys(); 
			totalHealthKit += 1;
			GameManager.Instance.SetKeyCount(totalHealthKit);
			GameManager.Instance.CloseDailyMissionData();
			ShowOrHidePopUp(PopUpState.Show, "+1 HealthKit added");
	}

	/// <summary>
	/// The guards let callers ask before Start has built the array.
	/// </summary>
	public bool isDailyMissionOn()
	{
		if (DailyMissionSet == null) return false;
		if (MissionIndex >= DailyMissionSet.Length) return false;

		if (IsDailyMissionOn && DailyMissionSet[MissionIndex].IsMissionOn)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Returns the current step's count. It needs Start to have run, since the array is built
	/// there.
	/// </summary>
	public int DailyMissionCoinsCollection()
	{
		return DailyMissionSet[MissionIndex].Total_Coins;
	}

	/// <summary>
	/// Calls CheckIsTodaysMissionOn first so that the panel shows today's state. Steps before
	/// MissionIndex are marked complete. The current step is shown as complete or play, and later
	/// steps keep whatever sprites they already show.
	/// </summary>
	public void UpdateDailyMissionValues(Transform dailyMissionSetParent)
	{
		if (dailyMissionSetParent == null)
		{
			Debug.Log("UpdateDailyMissionValues - dailyMissionSetParent is NULL");
			return;
		}

		CheckIsTodaysMissionOn();

		Transform t1 = dailyMissionSetParent.FindChild("LBL_DataConnection");
		Transform t2 = dailyMissionSetParent.FindChild("LBL_Next_Mission");
		// The data-connection label shows when the mission system is off, and the next-mission
		// label shows when it is on.
		if (!IsDailyMissionOn)
		{
			t1.gameObject.SetActive(true);
			t2.gameObject.SetActive(false);
		}
		else
		{
			t1.gameObject.SetActive(false);
			t2.gameObject.SetActive(true);
		}

		Transform m1 = dailyMissionSetParent.FindChild("D_Mission_01");
		Transform m2 = dailyMissionSetParent.FindChild("D_Mission_02");
		Transform m3 = dailyMissionSetParent.FindChild("D_Mission_03");
		Transform m4 = dailyMissionSetParent.FindChild("D_Mission_04");
		Transform m5 = dailyMissionSetParent.FindChild("D_Mission_05");

		if (MissionIndex == 0)
		{
			if (DailyMissionSet[MissionIndex].IsMissionComplete)
			{
				setStatusComplete(m1);
			}
			else if (DailyMissionSet[MissionIndex].IsMissionOn)
			{
				setStatusPlay(m1);
			}
		}
		else if (MissionIndex == 1)
		{
			setStatusComplete(m1);
			if (DailyMissionSet[MissionIndex].IsMissionComplete)
			{
				setStatusComplete(m2);
			}
			else if (DailyMissionSet[MissionIndex].IsMissionOn)
			{
				setStatusPlay(m2);
			}
		}
		else if (MissionIndex == 2)
		{
			setStatusComplete(m1);
			setStatusComplete(m2);
			if (DailyMissionSet[MissionIndex].IsMissionComplete)
			{
				setStatusComplete(m3);
			}
			else if (DailyMissionSet[MissionIndex].IsMissionOn)
			{
				setStatusPlay(m3);
			}
		}
		else if (MissionIndex == 3)
		{
			setStatusComplete(m1);
			setStatusComplete(m2);
			setStatusComplete(m3);
			if (DailyMissionSet[MissionIndex].IsMissionComplete)
			{
				setStatusComplete(m4);
			}
			else if (DailyMissionSet[MissionIndex].IsMissionOn)
			{
				setStatusPlay(m4);
			}
		}
		else if (MissionIndex == 4)
		{
			setStatusComplete(m1);
			setStatusComplete(m2);
			setStatusComplete(m3);
			setStatusComplete(m4);
			if (DailyMissionSet[MissionIndex].IsMissionComplete)
			{
				setStatusComplete(m5);
			}
			else if (DailyMissionSet[MissionIndex].IsMissionOn)
			{
				setStatusPlay(m5);
			}
		}
		else
		{
			setStatusComplete(m1);
			setStatusComplete(m2);
			setStatusComplete(m3);
			setStatusComplete(m4);
			setStatusComplete(m5);
			Transform t4 = dailyMissionSetParent.FindChild("LBL_NxtScoreLevel");
			t4.GetComponent<dfLabel>().Text = "Daily Missions are Complete";
		}

		// The label wording follows the current step's on flag, while the time text comes from
		// PluginManager unchanged.
		string remainingTime = PluginManager.Instance.remainingTimeForNextMission();
		if (DailyMissionSet[MissionIndex].IsMissionOn)
		{
			t2.GetComponent<dfLabel>().Text = "( Complete mission in : " + remainingTime + " )";
		}
		else
		{
			t2.GetComponent<dfLabel>().Text = "( Next mission starts after : " + remainingTime + " )";
		}
	}

	/// <summary>
	/// Each status helper leaves exactly one of the three sprites under a step's node visible. This
	/// one shows Mission_PG.
	/// </summary>
	private void setStatusPenidng(Transform mission)
	{
		mission.FindChild("Mission_PG").GetComponent<dfSprite>().IsVisible = true;
		mission.FindChild("Mission_OK").GetComponent<dfSprite>().IsVisible = false;
		mission.FindChild("Mission_CD").GetComponent<dfSprite>().IsVisible = false;
	}

	/// <summary>
	/// The play status shows only Mission_CD.
	/// </summary>
	private void setStatusPlay(Transform mission)
	{
		mission.FindChild("Mission_PG").GetComponent<dfSprite>().IsVisible = false;
		mission.FindChild("Mission_OK").GetComponent<dfSprite>().IsVisible = false;
		mission.FindChild("Mission_CD").GetComponent<dfSprite>().IsVisible = true;
	}

	/// <summary>
	/// The complete status shows only Mission_OK.
	/// </summary>
	private void setStatusComplete(Transform mission)
	{
		mission.FindChild("Mission_PG").GetComponent<dfSprite>().IsVisible = false;
		mission.FindChild("Mission_OK").GetComponent<dfSprite>().IsVisible = true;
		mission.FindChild("Mission_CD").GetComponent<dfSprite>().IsVisible = false;
	}
}
