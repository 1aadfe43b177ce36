/*
 * Runs a chain of 20 mission sets, three missions each, and keeps every mission's progress counter
 * and completion flag in PlayerPrefs. Gameplay code calls the public Update*Count methods. Each
 * call raises or zeroes the counter of the matching open mission of the current set only. Every
 * LateUpdate, UpdateMissionStatus compares the current set's counters with their targets, marks
 * the missions that have reached them, starts a sliding popup, and moves on to the next set once
 * all three are done. The set index also drives GameManager's local multiplier. UI code reads
 * progress through UpdateMissionValues, GetMissionStatus and GetMissionName, and
 * SkipCurrentMission rebuilds the state through ReloadMissionSets.
 */
using UnityEngine;
using System;
using System.Linq;

/// <summary>
/// Awake publishes the instance through the static Instance field, and a later instance's Awake
/// would replace it. Mission state is split between the MissionSet array and PlayerPrefs keys,
/// while the score seeds and popup fields live on this instance.
/// </summary>
public class Mgr_Missions : MonoBehaviour 
{
	//
	#region DATA TYPES
	public struct Missions {

		/// <summary>
		/// Missions is a struct, so assigning MissionSet[i].Field changes the array element in
		/// place. Copying an element into a local and editing it would leave the array unchanged.
		/// The _A, _B and _C fields describe the set's three missions; MissionName is the list text
		/// and PopUpText is the completion message.
		/// </summary>
		public string MissionName_A;
		public string MissionName_B;
		public string MissionName_C;

		public string PopUpText_A;
		public string PopUpText_B;
		public string PopUpText_C;
		
		/// <summary>
		/// SaveName keys hold each mission's progress counter in PlayerPrefs. UpdateMissionStatus
		/// compares the stored integer with the MissionValue of the same letter.
		/// </summary>
		public string SaveName_A;
		public string SaveName_B;
		public string SaveName_C;
		
		/// <summary>
		/// MCString keys hold a completion flag in PlayerPrefs. Any stored value above zero makes
		/// CheckForMissionState mark the mission complete, and the code here only writes 1 to them.
		/// </summary>
		public string MCString_A;
		public string MCString_B;
		public string MCString_C;

		/// <summary>
		/// Filled by UpdateMissionRemainingValues, for the current set only; until then it is null.
		/// </summary>
		public string PassMissionName_A;
		public string PassMissionName_B;
		public string PassMissionName_C;
		
		/// <summary>
		/// Nothing here sets these flags back to false. Only building a new array in
		/// ConstructMissionSet starts them false.
		/// </summary>
		public bool MissionCompleted_A;
		public bool MissionCompleted_B;
		public bool MissionCompleted_C;
		
		/// <summary>
		/// The target. A mission completes when its stored counter is greater than or equal to it,
		/// so set 0 A completes once 400 coins are stored.
		/// </summary>
		public int MissionValue_A;
		public int MissionValue_B;
		public int MissionValue_C;
	}

	/// <summary>
	/// GONE makes ManagePopUpVisibility return at once, and Show and Hide animate the panel. Idle
	/// holds it up until the two-second timer sends it to Hide.
	/// </summary>
	public enum PopUpState { Idle, Show, Hide, GONE };
	#endregion
	//

	public static Mgr_Missions Instance;
	#region MISSION SET
	/// <summary>
	/// ConstructMissionSet builds its 20 elements in Start, so public methods that index it fail if
	/// they are called before Start.
	/// </summary>
	Missions[] MissionSet;	// Each mission set is a combination of 3 missions.
	/// <summary>
	/// Ranges from 0 to 20. Reaching MissionSet.Length means every set is done, and methods that
	/// check the length then do nothing or return a fixed result.
	/// </summary>
	public int MissionSet_Current;	// Would be used to track the current mission set.

	#endregion

	//
	#region VARIABLES + MEMBERS

	// Temp vars - promary objective was to freeze the distance score
	//we would collect for given mission e.g. 'traveled' certain amount
	//of distance and/or collected certain amount of powerups/condition.

	float Float_M03_SS; 	//M03_SingleScores_1000

	/// <summary>
	/// The per-run score floats for single-score missions are handed to
	/// GameManager.Instance.UpdateFloatScore and replaced by its return value. ResetStuff zeroes
	/// them together with their saved keys.
	/// </summary>
	float Float_M09_SS; 	//M09_SingleScores_7000

	float Float_M16_SS; 	//M16_SingleScores_15000

	/// <summary>
	/// Each total-score mission uses three fields: the int mirrors the last saved value, the float
	/// is the running value handed to UpdateFloatScore, and the bool records whether the float has
	/// been seeded from PlayerPrefs since the last ResetStuff. The same pattern repeats for M32,
	/// M48, M49, M53 and M59.
	/// </summary>
	int   M25_TotalScores;
	float Float_M25_TS; 	//M25_TotalScores_100000
	bool  BL_M25_TS;


	float Float_M29_SS; 	//M29_SingleScores_25000

	int   M32_TotalScores;
	float Float_M32_TS; 	//M32_TotalScores_250000
	bool  BL_M32_TS;
	
	
	float Float_M41_SS; 	//M41_SingleScores_50000

	int   M48_TotalScoresWJ;
	float Float_M48_TSWJ; 	//M48_TotalScoresWJ_10000
	bool  BL_M48_TSWJ;

	int   M49_TotalScores;
	float Float_M49_TS; 	//M49_TotalScores_5000000
	bool  BL_M49_TS;

	int   M53_TotalScoresWR;
	float Float_M53_TSWR; 	//M53_TotalScoresWR_25000
	bool  BL_M53_TSWR;

	int   M59_TotalScoresWM;
	float Float_M59_TSWM; 	//M59_TotalScoresWM_30000
	bool  BL_M59_TSWM;

	/// <summary>
	/// Seconds spent in lane 1 or 4 while set 18 mission A is open. UpdateStayInLane adds
	/// Time.deltaTime to it each frame and clears it when the player leaves those lanes.
	/// </summary>
	float TimeVal;	// Use this to generalize the timer variable 

	/// <summary>
	/// Starts at GONE, so no popup animates until ShowOrHidePopUp is called.
	/// </summary>
	public PopUpState PState = PopUpState.GONE;
	/// <summary>
	/// Starts true, so the first frame UpdateStayInLane sees the player outside lanes 1 and 4 also
	/// zeroes the set 18 mission A counter once. Later frames outside those lanes leave the counter
	/// alone until the player returns.
	/// </summary>
	private bool IsPlayer_LaneCentre = true;
	
	#endregion

	//
	#region MONOBEHAVIOUR FUNCTIONS

	void Awake () 
	{
		// Awake runs before Start, so other components can reach Instance from their own Start.
		Instance = this;
	}

	void Start () 
	{
		// Zero is only a starting point: CheckForMissionState inside ResetStuff raises it from the
		// saved completion flags.
		MissionSet_Current = 0;
		// This must run first, because ResetStuff and the status checks it calls index MissionSet.
		ConstructMissionSet ();
		ResetStuff ();
		// The panel's position when Start runs is taken as the hidden position, so the popup has
		// to sit at its off-screen place in the scene. MissionPopUp must already be assigned,
		// since GetComponent is called on it here.
		Pos_PopUp_Hidden = MissionPopUp.GetComponent<dfPanel> ().Position.y;
		// The visible position is 250 units lower in y than the hidden one. ManagePopUpVisibility
		// slides between these two values.
		Pos_PopUp_Visible = Pos_PopUp_Hidden - 250f;
	}

	/// <summary>
	/// Deactivates the popup object but leaves PState as it is. The next Show from ShowOrHidePopUp
	/// activates the object again.
	/// </summary>
	public void DisableMissionPopUp() {
		if (MissionPopUp.gameObject.activeSelf) {
			MissionPopUp.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Recomputes progress from PlayerPrefs. The index goes back to 0, then ResetStuff zeroes the
	/// per-run counters and calls CheckForMissionState, which moves the index past completed sets.
	/// Flags already true in memory stay true.
	/// </summary>
	public void ReloadMissionSets() {
		MissionSet_Current = 0;
		ResetStuff ();
	}

	/// <summary>
	/// Builds the fixed table of 20 sets. A fresh array starts with every completion flag false and
	/// every PassMissionName null; CheckForMissionState and UpdateMissionRemainingValues fill these
	/// later.
	/// </summary>
	void ConstructMissionSet(){
		
		// The size sets the end of progress: once MissionSet_Current reaches MissionSet.Length,
		// the set-dependent methods stop indexing the array.
		MissionSet = new Missions[20];
		
		// Set Zero is a combination of M01+M02+M03
		MissionSet[0].MissionName_A = "Collect 400 coins in total.";
		MissionSet[0].MissionName_B = "Pick one powerup.";
		MissionSet[0].MissionName_C = "Score 1,000 points in one run.";

		MissionSet[0].PopUpText_A = "Collect 400 Coins complete.";
		MissionSet[0].PopUpText_B = "Pick one PowerUp complete.";
		MissionSet[0].PopUpText_C = "Score 1,000 points in one run complete.";

		// The progress keys. UpdateMissionStatus and UpdateMissionRemainingValues read the same
		// key that the Update*Count method for that mission type writes. Renaming a key here
		// changes which saved counter is used, and saves written earlier keep their progress under
		// the old key.
		MissionSet[0].SaveName_A = "M01_TotalCoins_400";
		MissionSet[0].SaveName_B = "M02_TotalPowerUps_01";
		MissionSet[0].SaveName_C = "M03_SingleScores_1000";
		
		// Completion keys follow the pattern MC_<set>_<letter>, and a stored value above zero
		// counts as complete.
		MissionSet[0].MCString_A = "MC_0_A";
		MissionSet[0].MCString_B = "MC_0_B";
		MissionSet[0].MCString_C = "MC_0_C";
		
		// Set One is a combination of M04+M05+M06
		MissionSet[1].MissionName_A = "Jump 50 times in total.";
		MissionSet[1].MissionName_B = "Collect 250 coins in one run.";
		MissionSet[1].MissionName_C = "Pickup 2 magnets.";

		MissionSet[1].PopUpText_A = "Jump 50 times in total complete.";
		MissionSet[1].PopUpText_B = "Collect 250 Coins in one run complete.";
		MissionSet[1].PopUpText_C = "Pickup 2 Magnets in total complete.";

		MissionSet[1].SaveName_A = "M04_TotalJumps_25";
		MissionSet[1].SaveName_B = "M05_SingleCoins_250";
		MissionSet[1].SaveName_C = "M06_TotalMagnets_02";

		MissionSet[1].MCString_A = "MC_1_A";
		MissionSet[1].MCString_B = "MC_1_B";
		MissionSet[1].MCString_C = "MC_1_C";
		
		// Set Two is a combination of M07+M08+M09
		MissionSet[2].MissionName_A = "Pickup 2 Turbo.";
		MissionSet[2].MissionName_B = "Collect 200 coins in lane 2 & lane 3.";
		MissionSet[2].MissionName_C = "Score 10,000 points in one run.";

		MissionSet[2].PopUpText_A = "Pickup 2 Turbo complete.";
		MissionSet[2].PopUpText_B = "Collect 200 coins in lane 2 & lane 3 complete.";
		MissionSet[2].PopUpText_C = "Score 10,000 points in one run complete.";

		MissionSet[2].SaveName_A = "M07_TotalSlides_35";
		MissionSet[2].SaveName_B = "M08_TotalLeftCoins_200";
		MissionSet[2].SaveName_C = "M09_SingleScores_7000";
		
		MissionSet[2].MCString_A = "MC_2_A";
		MissionSet[2].MCString_B = "MC_2_B";
		MissionSet[2].MCString_C = "MC_2_C";

		// Set Three is a combination of M10+M11+M12
		MissionSet[3].MissionName_A = "Jump 50 times in one run.";
		MissionSet[3].MissionName_B = "Collect 3,000 coins in total.";
		MissionSet[3].MissionName_C = "Stumble into 10 automobiles.";

		MissionSet[3].PopUpText_A = "Jump 50 times in one run complete.";
		MissionSet[3].PopUpText_B = "Collect 3,000 coins complete.";
		MissionSet[3].PopUpText_C = "Stumble into 10 automobiles complete.";

		MissionSet[3].SaveName_A = "M10_SingleJumps_30";
		MissionSet[3].SaveName_B = "M11_TotalCoins_3000";
		MissionSet[3].SaveName_C = "M12_TotalStumbles_10";
		
		MissionSet[3].MCString_A = "MC_3_A";
		MissionSet[3].MCString_B = "MC_3_B";
		MissionSet[3].MCString_C = "MC_3_C";

		// Set Four is a combination of M13+M14+M15
		MissionSet[4].MissionName_A = "Collect 200 Magnet coins.";
		MissionSet[4].MissionName_B = "Slide down 50 times in one run.";
		MissionSet[4].MissionName_C = "Pickup 10 PowerUps.";

		MissionSet[4].PopUpText_A = "Collect 200 magnet coins complete.";
		MissionSet[4].PopUpText_B = "Slide down 50 times in one run complete.";
		MissionSet[4].PopUpText_C = "Pickup 10 PowerUps complete.";

		MissionSet[4].SaveName_A = "M13_TotalMagnetCoins_50";
		MissionSet[4].SaveName_B = "M14_SinglSlides_30";
		MissionSet[4].SaveName_C = "M15_TotalPowerUps_10";
		
		MissionSet[4].MCString_A = "MC_4_A";
		MissionSet[4].MCString_B = "MC_4_B";
		MissionSet[4].MCString_C = "MC_4_C";

		// Set Five is a combination of M16+M17+M18
		MissionSet[5].MissionName_A = "Score 25,000 points in one run.";
		MissionSet[5].MissionName_B = "Pickup 15 PowerUps.";
		MissionSet[5].MissionName_C = "Pickup 5 Shields in total.";

		MissionSet[5].PopUpText_A = "Score 25,000 points in one run complete.";
		MissionSet[5].PopUpText_B = "Pickup 15 PowerUps complete.";
		MissionSet[5].PopUpText_C = "Pickup 5 Shields in total complete.";

		MissionSet[5].SaveName_A = "M16_SingleScores_15000";
		MissionSet[5].SaveName_B = "M17_TotalPowerUps_12";
		MissionSet[5].SaveName_C = "M18_TotalShields_02";
		
		MissionSet[5].MCString_A = "MC_5_A";
		MissionSet[5].MCString_B = "MC_5_B";
		MissionSet[5].MCString_C = "MC_5_C";
		
		// Set Six is a combination of M19+M20+M21
		MissionSet[6].MissionName_A = "Stumble into 25 automobiles.";
		MissionSet[6].MissionName_B = "Slide down 50 times in lane 3 & lane 4";
		MissionSet[6].MissionName_C = "Pickup 25 PowerUps.";

		MissionSet[6].PopUpText_A = "Stumble into 25 automobiles complete.";
		MissionSet[6].PopUpText_B = "Slide down 50 times in lane 3 & lane 4 complete.";
		MissionSet[6].PopUpText_C = "Pickup 25 PowerUps in total complete.";

		MissionSet[6].SaveName_A = "M19_TotalStumbles_15";
		MissionSet[6].SaveName_B = "M20_TotalSlidesCL_50";
		MissionSet[6].SaveName_C = "M21_TotalPowerUps_05";
		
		MissionSet[6].MCString_A = "MC_6_A";
		MissionSet[6].MCString_B = "MC_6_B";
		MissionSet[6].MCString_C = "MC_6_C";

		// Set Seven is a combination of M22+M23+M24
		MissionSet[7].MissionName_A = "Jump over 50 barriers.";
		MissionSet[7].MissionName_B = "Collect 500 Magnet coins in total.";
		MissionSet[7].MissionName_C = "Slide down 50 times in one run.";

		MissionSet[7].PopUpText_A = "Jump over 50 barriers complete.";
		MissionSet[7].PopUpText_B = "Collect 500 magnet coins complete.";
		MissionSet[7].PopUpText_C = "Slide down 50 times in one run complete.";

		MissionSet[7].SaveName_A = "M22_TotalBarrierJumps_10";
		MissionSet[7].SaveName_B = "M23_TotalMagnetCoins_100";
		MissionSet[7].SaveName_C = "M24_SingleSlides_40";
		
		MissionSet[7].MCString_A = "MC_7_A";
		MissionSet[7].MCString_B = "MC_7_B";
		MissionSet[7].MCString_C = "MC_7_C";
		
		// Set Eight is a combination of M25+M26+M27
		MissionSet[8].MissionName_A = "Score 250,000 points in total.";
		MissionSet[8].MissionName_B = "Slide down under 50 barriers.";
		MissionSet[8].MissionName_C = "Stumble into 10 automobiles in one run.";

		MissionSet[8].PopUpText_A = "Score 250,000 points in total complete.";
		MissionSet[8].PopUpText_B = "Slide down under 50 barriers complete.";
		MissionSet[8].PopUpText_C = "Stumble into 10 automobiles in one run complete.";

		MissionSet[8].SaveName_A = "M25_TotalScores_100000";
		MissionSet[8].SaveName_B = "M26_TotalBarriers_10";
		MissionSet[8].SaveName_C = "M27SingleStumbles_02";
		
		MissionSet[8].MCString_A = "MC_8_A";
		MissionSet[8].MCString_B = "MC_8_B";
		MissionSet[8].MCString_C = "MC_8_C";
		
		// Set Nine is a combination of M28+M29+M30
		MissionSet[9].MissionName_A = "Collect 5,000 coins in total.";
		MissionSet[9].MissionName_B = "Score 100,000 points in one run.";
		MissionSet[9].MissionName_C = "Pickup 10 magnets.";

		MissionSet[9].PopUpText_A = "Collect 5,000 coins in total complete.";
		MissionSet[9].PopUpText_B = "Score 100,000 in one run complete.";
		MissionSet[9].PopUpText_C = "Pickup 10 magnets in total complete.";

		MissionSet[9].SaveName_A = "M28_TotalCoins_5000";
		MissionSet[9].SaveName_B = "M29_SingleScores_25000";
		MissionSet[9].SaveName_C = "M30_TotalMagnets_10";
		
		MissionSet[9].MCString_A = "MC_9_A";
		MissionSet[9].MCString_B = "MC_9_B";
		MissionSet[9].MCString_C = "MC_9_C";
		
		// Set Ten is a combination of M31+M32+M33
		MissionSet[10].MissionName_A = "Pickup 3 magnets in one run.";
		MissionSet[10].MissionName_B = "Collect 500,000 points in total.";
		MissionSet[10].MissionName_C = "Jump 75 times in one run.";

		MissionSet[10].PopUpText_A = "Pickup 3 magnets in one run complete.";
		MissionSet[10].PopUpText_B = "Collect 500,000 points in total complete.";
		MissionSet[10].PopUpText_C = "Jump 75 times in one run complete.";

		MissionSet[10].SaveName_A = "M31_SingleMagnets_03";
		MissionSet[10].SaveName_B = "M32_TotalScores_250000";
		MissionSet[10].SaveName_C = "M33_SingleJumps_40";
		
		MissionSet[10].MCString_A = "MC_10_A";
		MissionSet[10].MCString_B = "MC_10_B";
		MissionSet[10].MCString_C = "MC_10_C";

		// Set Eleven is a combination of M34+M35+M36
		MissionSet[11].MissionName_A = "Pickup 10 2X powerups.";
		MissionSet[11].MissionName_B = "Collect 500 coins in lane 2 & lane 3.";
		MissionSet[11].MissionName_C = "Jump 200 times in lane 1 & lane 4.";

		MissionSet[11].PopUpText_A = "Pickup 10 2X PowerUps complete.";
		MissionSet[11].PopUpText_B = "Collect 500 coins in lane 2 & lane 3 complete.";
		MissionSet[11].PopUpText_C = "Jump 200 times in lane 1 & lane 4 complete.";

		MissionSet[11].SaveName_A = "M34_Total2XS_10";
		MissionSet[11].SaveName_B = "M35_TotalCoinsL_100";
		MissionSet[11].SaveName_C = "M36_TotalJumpsR_100";
		
		MissionSet[11].MCString_A = "MC_11_A";
		MissionSet[11].MCString_B = "MC_11_B";
		MissionSet[11].MCString_C = "MC_11_C";
		
		// Set Twelve is a combination of M37+M38+M39
		MissionSet[12].MissionName_A = "Collect 15,000 coins in total.";
		MissionSet[12].MissionName_B = "Slide down 250 times in lane 1 & lane 4.";
		MissionSet[12].MissionName_C = "Pickup 5 Shields in one run.";

		MissionSet[12].PopUpText_A = "Collect 15,000 coins in total complete.";
		MissionSet[12].PopUpText_B = "Slide down 250 times in lane 1 & lane 4 complete.";
		MissionSet[12].PopUpText_C = "Pickup 5 Shields in one run complete.";

		MissionSet[12].SaveName_A = "M37_TotalCoins_15000";
		MissionSet[12].SaveName_B = "M38_TotalSlidesL_200";
		MissionSet[12].SaveName_C = "M39_SingleShields_03";
		
		MissionSet[12].MCString_A = "MC_12_A";
		MissionSet[12].MCString_B = "MC_12_B";
		MissionSet[12].MCString_C = "MC_12_C";

		// Set Thirteen is a combination of M40+M41+M42
		MissionSet[13].MissionName_A = "Jump 100 times in one run.";
		MissionSet[13].MissionName_B = "Score 250,000 points in one run.";
		MissionSet[13].MissionName_C = "Collect 2500 coins in one run.";

		MissionSet[13].PopUpText_A = "Jump 100 times in one run complete.";
		MissionSet[13].PopUpText_B = "Score 250,000 in one run complete.";
		MissionSet[13].PopUpText_C = "Collect 2500 coins in one run complete.";

		MissionSet[13].SaveName_A = "M40_SingleJumps_50";
		MissionSet[13].SaveName_B = "M41_SingleScores_50000";
		MissionSet[13].SaveName_C = "M42_SingleCoins_750";
		
		MissionSet[13].MCString_A = "MC_13_A";
		MissionSet[13].MCString_B = "MC_13_B";
		MissionSet[13].MCString_C = "MC_13_C";
		
		// Set Fourteen is a combination of M43+M44+M45
		MissionSet[14].MissionName_A = "Pickup 1000 magnet coins.";
		MissionSet[14].MissionName_B = "Jump over 500 barriers.";
		MissionSet[14].MissionName_C = "Pickup 5 2X in one run.";

		MissionSet[14].PopUpText_A = "Pickup 1000 magnet coins complete.";
		MissionSet[14].PopUpText_B = "Jump over 500 barriers complete.";
		MissionSet[14].PopUpText_C = "Pickup 5 2X in single run complete.";

		MissionSet[14].SaveName_A = "M43_TotalMagnetCoins_750";
		MissionSet[14].SaveName_B = "M44_TotalBarriers_50";
		MissionSet[14].SaveName_C = "M45_Single2XS_04";
		
		MissionSet[14].MCString_A = "MC_14_A";
		MissionSet[14].MCString_B = "MC_14_B";
		MissionSet[14].MCString_C = "MC_14_C";
		
		// Set Fifteen is a combination of M46+M47+M48
		MissionSet[15].MissionName_A = "Slide down 1000 times in total.";
		MissionSet[15].MissionName_B = "Jump 500 times in single run.";
		MissionSet[15].MissionName_C = "Score 1,000,000 points in total.";

		MissionSet[15].PopUpText_A = "Slide down 1000 times in total complete.";
		MissionSet[15].PopUpText_B = "Jump 500 times in one run complete.";
		MissionSet[15].PopUpText_C = "Score 1,000,000 points in total.";

		MissionSet[15].SaveName_A = "M46_TotalScores_350";
		MissionSet[15].SaveName_B = "M47_SingleJumps_60";
		MissionSet[15].SaveName_C = "M48_TotalScoresWJ_10000";
		
		MissionSet[15].MCString_A = "MC_15_A";
		MissionSet[15].MCString_B = "MC_15_B";
		MissionSet[15].MCString_C = "MC_15_C";
		
		// Set Sixteen is a combination of M49+M50+M51
		MissionSet[16].MissionName_A = "Score 5,000,000 points in one run.";
		MissionSet[16].MissionName_B = "Stumble into 100 automobiles.";
		MissionSet[16].MissionName_C = "Collect 3000 coins in one run.";

		MissionSet[16].PopUpText_A = "Score 5,000,000 points complete.";
		MissionSet[16].PopUpText_B = "Stumble into 100 automobiles complete.";
		MissionSet[16].PopUpText_C = "Collect 3000 coins in one run complete.";

		MissionSet[16].SaveName_A = "M49_TotalScores_5000000";
		MissionSet[16].SaveName_B = "M50_TotalStumbles_20";
		MissionSet[16].SaveName_C = "M51_SingleCoins_800";
		
		MissionSet[16].MCString_A = "MC_16_A";
		MissionSet[16].MCString_B = "MC_16_B";
		MissionSet[16].MCString_C = "MC_16_C";
		
		// Set Seventeen is a combination of M52+M53+M54
		MissionSet[17].MissionName_A = "Collect 100 coins without jumping.";
		MissionSet[17].MissionName_B = "Score 25,000 without sliding.";
		MissionSet[17].MissionName_C = "Pickup 100 powerups in total.";

		MissionSet[17].PopUpText_A = "Collect 100 coins without jumping complete.";
		MissionSet[17].PopUpText_B = "Score 25,000 without sliding complete.";
		MissionSet[17].PopUpText_C = "Pickup 100 PowerUps complete.";

		MissionSet[17].SaveName_A = "M52_TotalCoinsWJ_100";
		MissionSet[17].SaveName_B = "M53_TotalScoresWR_25000";
		MissionSet[17].SaveName_C = "M54_TotalPowerUps_40";
		
		MissionSet[17].MCString_A = "MC_17_A";
		MissionSet[17].MCString_B = "MC_17_B";
		MissionSet[17].MCString_C = "MC_17_C";
		
		// Set Eighteen is a combination of M55+M56+M57
		MissionSet[18].MissionName_A = "Slide down 500 times in lane 2 & lane 3.";
		MissionSet[18].MissionName_B = "Collect 2500 coins in single run.";
		MissionSet[18].MissionName_C = "Pickup 50 Shields in total.";

		MissionSet[18].PopUpText_A = "Slide down 500 times in lane 2 & lane 3 complete.";
		MissionSet[18].PopUpText_B = "Collect 2500 coins in one run complete.";
		MissionSet[18].PopUpText_C = "Pickup 50 Shields in total.";

		MissionSet[18].SaveName_A = "M55_TotalSlidesC_200";
		MissionSet[18].SaveName_B = "M56_SingleCoins_1000";
		MissionSet[18].SaveName_C = "M57_MiddleLane_50";
		
		MissionSet[18].MCString_A = "MC_18_A";
		MissionSet[18].MCString_B = "MC_18_B";
		MissionSet[18].MCString_C = "MC_18_C";
		
		// Set Nineteen is a combination of M58+M59+M60
		MissionSet[19].MissionName_A = "Pickup 50 magnet PowerUps.";
		MissionSet[19].MissionName_B = "Score 100,000 without taking magnet.";
		MissionSet[19].MissionName_C = "Stumble into 25 automobiles in one run.";

		MissionSet[19].PopUpText_A = "Pickup 50 magnet PowerUps complete.";
		MissionSet[19].PopUpText_B = "Score 100,000 without magnet complete.";
		MissionSet[19].PopUpText_C = "Stumble into 25 automobiles in a run complete.";

		MissionSet[19].SaveName_A = "M58_TotalMagnets_20";
		MissionSet[19].SaveName_B = "M59_TotalScoresWM_30000";
		MissionSet[19].SaveName_C = "M60_SingleStumbles_04";
		
		MissionSet[19].MCString_A = "MC_19_A";
		MissionSet[19].MCString_B = "MC_19_B";
		MissionSet[19].MCString_C = "MC_19_C";
		
		// The targets are grouped here rather than with each set's text. Each is compared with the
		// counter saved under the SaveName of the same set and letter; for example, set 2 C
		// completes at 10000 under its score key.
		MissionSet [0].MissionValue_A = 400;
		MissionSet [0].MissionValue_B = 1;
		MissionSet [0].MissionValue_C = 1000;
		
		MissionSet [1].MissionValue_A = 50;
		MissionSet [1].MissionValue_B = 250;
		MissionSet [1].MissionValue_C = 2;
		
		MissionSet [2].MissionValue_A = 2;
		MissionSet [2].MissionValue_B = 200;
		MissionSet [2].MissionValue_C = 10000;
		
		MissionSet [3].MissionValue_A = 50;
		MissionSet [3].MissionValue_B = 3000;
		MissionSet [3].MissionValue_C = 10;
		
		MissionSet [4].MissionValue_A = 200;
		MissionSet [4].MissionValue_B = 50;
		MissionSet [4].MissionValue_C = 10;
		
		MissionSet [5].MissionValue_A = 25000;
		MissionSet [5].MissionValue_B = 15;
		MissionSet [5].MissionValue_C = 5;
		
		MissionSet [6].MissionValue_A = 25;
		MissionSet [6].MissionValue_B = 50;
		MissionSet [6].MissionValue_C = 25;
		
		MissionSet [7].MissionValue_A = 50;
		MissionSet [7].MissionValue_B = 500;
		MissionSet [7].MissionValue_C = 50;
		
		MissionSet [8].MissionValue_A = 250000;
		MissionSet [8].MissionValue_B = 50;
		MissionSet [8].MissionValue_C = 10;
		
		MissionSet [9].MissionValue_A = 5000;
		MissionSet [9].MissionValue_B = 100000;
		MissionSet [9].MissionValue_C = 10;
		
		MissionSet [10].MissionValue_A = 3;
		MissionSet [10].MissionValue_B = 500000;
		MissionSet [10].MissionValue_C = 75;
		
		MissionSet [11].MissionValue_A = 10;
		MissionSet [11].MissionValue_B = 500;
		MissionSet [11].MissionValue_C = 200;
		
		MissionSet [12].MissionValue_A = 15000;
		MissionSet [12].MissionValue_B = 250;
		MissionSet [12].MissionValue_C = 5;
		
		MissionSet [13].MissionValue_A = 100;
		MissionSet [13].MissionValue_B = 250000;
		MissionSet [13].MissionValue_C = 2500;
		
		MissionSet [14].MissionValue_A = 1000;
		MissionSet [14].MissionValue_B = 500;
		MissionSet [14].MissionValue_C = 5;
		
		MissionSet [15].MissionValue_A = 1000;
		MissionSet [15].MissionValue_B = 500;
		MissionSet [15].MissionValue_C = 1000000;
		
		MissionSet [16].MissionValue_A = 5000000;
		MissionSet [16].MissionValue_B = 100;
		MissionSet [16].MissionValue_C = 3000;
		
		MissionSet [17].MissionValue_A = 100;
		MissionSet [17].MissionValue_B = 25000;
		MissionSet [17].MissionValue_C = 100;
		
		MissionSet [18].MissionValue_A = 500;
		MissionSet [18].MissionValue_B = 2500;
		MissionSet [18].MissionValue_C = 50;
		
		MissionSet [19].MissionValue_A = 50;
		MissionSet [19].MissionValue_B = 100000;
		MissionSet [19].MissionValue_C = 25;
		
	}

	/// <summary>
	/// Zeroes the progress keys listed below, which the Update methods rebuild within a run, then
	/// clears the score seeds and recomputes state. Keys not listed, such as set 0 A's coin counter
	/// and every total-score counter, keep accumulating across calls.
	/// </summary>
	void ResetStuff(){

		// First we will get hold of all the saved keys and reset it to zero.
		//To account for any property that might be complete from previous save.
		PlayerPrefs.SetInt (MissionSet [0].SaveName_C, 0);
		// The list names specific set and letter pairs. A new per-run mission needs its key added
		// here, or its progress carries over between reloads.
		PlayerPrefs.SetInt (MissionSet [1].SaveName_B, 0);
		PlayerPrefs.SetInt (MissionSet [2].SaveName_C, 0);
		PlayerPrefs.SetInt (MissionSet [3].SaveName_A, 0);
		PlayerPrefs.SetInt (MissionSet [4].SaveName_B, 0);
		PlayerPrefs.SetInt (MissionSet [5].SaveName_A, 0);
		PlayerPrefs.SetInt (MissionSet [7].SaveName_C, 0);
		PlayerPrefs.SetInt (MissionSet [8].SaveName_C, 0);
		PlayerPrefs.SetInt (MissionSet [9].SaveName_B, 0);
		PlayerPrefs.SetInt (MissionSet [10].SaveName_A, 0);
		PlayerPrefs.SetInt (MissionSet [10].SaveName_C, 0);
		PlayerPrefs.SetInt (MissionSet [12].SaveName_C, 0);
		PlayerPrefs.SetInt (MissionSet [13].SaveName_A, 0);
		PlayerPrefs.SetInt (MissionSet [13].SaveName_B, 0);
		PlayerPrefs.SetInt (MissionSet [13].SaveName_C, 0);
		PlayerPrefs.SetInt (MissionSet [14].SaveName_C, 0);
		PlayerPrefs.SetInt (MissionSet [15].SaveName_B, 0);
		PlayerPrefs.SetInt (MissionSet [16].SaveName_C, 0);
		PlayerPrefs.SetInt (MissionSet [18].SaveName_B, 0);
		PlayerPrefs.SetInt (MissionSet [19].SaveName_C, 0);

		//Also reset temp vars to 0
		
		Float_M03_SS = 0;
		
		// The score floats go back to 0, so the next UpdateScoreCount call for a single-score
		// mission starts from a fresh value.
		Float_M09_SS = 0;
		
		Float_M16_SS = 0;
		
		// Clearing each BL_ flag makes the next UpdateScoreCount re-read the saved total for that
		// mission before adding to it.
		M25_TotalScores = 0;
		Float_M25_TS = 0;
		BL_M25_TS = false;
		
		Float_M29_SS = 0;
		
		M32_TotalScores = 0;
		Float_M32_TS = 0;
		BL_M32_TS = false;
		
		Float_M41_SS = 0;
		
		M48_TotalScoresWJ = 0;
		Float_M48_TSWJ = 0;
		BL_M48_TSWJ = false;
		
		M49_TotalScores = 0;
		Float_M49_TS = 0;
		BL_M49_TS = false;
		
		M53_TotalScoresWR = 0;
		Float_M53_TSWR = 0;
		BL_M53_TSWR = false;
		
		M59_TotalScoresWM = 0;
		Float_M59_TSWM = 0;
		BL_M59_TSWM = false;

		// Initial mission status update.
		CheckForMissionState ();
		// Runs after CheckForMissionState, so the index already points at the set being worked on.
		// Any counter already at its target completes right away and shows its popup.
		UpdateMissionStatus ();

	}

	/// <summary>
	/// Works in two passes. The first copies saved completion keys into the flags and never clears
	/// one. The second sets MissionSet_Current to one past the highest fully complete set it finds,
	/// so sets 0 and 1 complete with only set 2 A done gives 2. If no set is complete, the index is
	/// left unchanged.
	/// </summary>
	void CheckForMissionState(){
		//This is to check individual completion status of all 60 missions
		//per mission set and update the MissionCompleted bool for that mission.
		for(int i = 0; i < MissionSet.Length; i++) {

			// GetInt with a default of 0 means a missing key reads as not complete.
			if(PlayerPrefs.GetInt(MissionSet[i].MCString_A, 0 /* No value */) > 0){
				MissionSet[i].MissionCompleted_A = true;
			}

			if(PlayerPrefs.GetInt(MissionSet[i].MCString_B, 0 /* No value */) > 0){
				MissionSet[i].MissionCompleted_B = true;
			}

			if(PlayerPrefs.GetInt(MissionSet[i].MCString_C, 0 /* No value */) > 0){
				MissionSet[i].MissionCompleted_C = true;
			}
		}

		//This portion just updates the current mission set number.
		//Can be either 0 to 20 only - 20 mission sets in total.
		for(int i = 0; i < MissionSet.Length; i++) {
			if(MissionSet[i].MissionCompleted_A && MissionSet[i].MissionCompleted_B && MissionSet[i].MissionCompleted_C){
				MissionSet_Current = i + 1;
			}
		}
	}

	/// <summary>
	/// LateUpdate runs after every Update of the frame, so counters raised in Update calls during
	/// that frame are checked against their targets in the same frame.
	/// </summary>
	void LateUpdate () 
	{
		updateCallToMissionStatus ();
	}

	/// <summary>
	/// Runs every frame in this order: the mission checks first, then the popup animation, which
	/// picks up any Show those checks requested, then the set 18 lane timer.
	/// </summary>
	void updateCallToMissionStatus(){

		//Constantly track and update the mission status.
		UpdateMissionStatus ();

		//Constantly track and update the popup status.
		ManagePopUpVisibility ();

		// The lane timer writes its counter after the status check, so a target it reaches is
		// noticed on the next frame.
		UpdateStayInLane ();
	}

	//
	#region UPDATE MISSION STATUS
	public void UpdateMissionStatus() {

		//Each time local multiplier would get updated with latest set.
		GameManager.Instance.Multiplier_Local = MissionSet_Current + 1;

		// Multiplier_Local was just set to MissionSet_Current + 1, so set 0 gives 1 and finishing
		// all 20 sets gives 21. This guard skips every check once all sets are done.
		if (MissionSet_Current < MissionSet.Length) {

			// A mission completes when its saved counter is at or above its target. For example,
			// set 0 A with 400 saved coins against a target of 400 shows its popup, writes 1 under
			// MC_0_A and sets the flag, in that order.
			if(!MissionSet[MissionSet_Current].MissionCompleted_A && (	
				(PlayerPrefs.GetInt (MissionSet [MissionSet_Current].SaveName_A, 0)) >=
				(MissionSet [MissionSet_Current].MissionValue_A))){
				
				// Writing the key makes the result survive a restart, and setting the flag stops
				// this branch from firing again on the next frame.
				ShowOrHidePopUp(PopUpState.Show,MissionSet[MissionSet_Current].PopUpText_A);
				
				PlayerPrefs.SetInt(MissionSet[MissionSet_Current].MCString_A, 1);
				MissionSet[MissionSet_Current].MissionCompleted_A = true;
				
				// Finishing this mission can complete the set. CheckForMissionState then moves
				// MissionSet_Current on, and the B and C checks below read the next set in the
				// same call, unless the last set is done and there is none.
				CheckForMissionState ();
			}

			if(MissionSet_Current < MissionSet.Length && !MissionSet[MissionSet_Current].MissionCompleted_B && (
				(PlayerPrefs.GetInt (MissionSet [MissionSet_Current].SaveName_B, 0)) >=
				(MissionSet [MissionSet_Current].MissionValue_B))){
				
				ShowOrHidePopUp(PopUpState.Show,MissionSet[MissionSet_Current].PopUpText_B);
				
				PlayerPrefs.SetInt(MissionSet[MissionSet_Current].MCString_B, 1);
				MissionSet[MissionSet_Current].MissionCompleted_B = true;
				
				CheckForMissionState ();
			}

			// If B and C both reach their targets in one call, two Shows are requested back to
			// back. Each Show resets the animation and rewrites the label, so only the last
			// message is seen.
			if(MissionSet_Current < MissionSet.Length && !MissionSet[MissionSet_Current].MissionCompleted_C && (
				(PlayerPrefs.GetInt (MissionSet [MissionSet_Current].SaveName_C, 0)) >=
				(MissionSet [MissionSet_Current].MissionValue_C))){
				
				ShowOrHidePopUp(PopUpState.Show,MissionSet[MissionSet_Current].PopUpText_C);
				
				PlayerPrefs.SetInt(MissionSet[MissionSet_Current].MCString_C, 1);
				MissionSet[MissionSet_Current].MissionCompleted_C = true;
				
				CheckForMissionState ();
			}
		}
	}

	/// <summary>
	/// Builds the display text for each mission of the current set. An open mission gets its target
	/// minus the saved counter appended, and a finished one keeps the plain name; for example, set
	/// 0 A with 150 coins saved reads "Collect 400 coins in total. 250 remaining".
	/// </summary>
	void UpdateMissionRemainingValues(){

		// Nothing is shown once all 20 sets are done, and only the current set's text is ever
		// rebuilt.
		if (MissionSet_Current >= MissionSet.Length) {
			return;
		}

		if (!MissionSet [MissionSet_Current].MissionCompleted_A) {
			MissionSet [MissionSet_Current].PassMissionName_A = MissionSet [MissionSet_Current].MissionName_A + " " + (
				(MissionSet [MissionSet_Current].MissionValue_A) -
				(PlayerPrefs.GetInt (MissionSet [MissionSet_Current].SaveName_A, 0))) + " remaining";
		} else {
			MissionSet [MissionSet_Current].PassMissionName_A = MissionSet [MissionSet_Current].MissionName_A;
		}

		if (!MissionSet [MissionSet_Current].MissionCompleted_B) {
			MissionSet [MissionSet_Current].PassMissionName_B = MissionSet [MissionSet_Current].MissionName_B + " " + (
				(MissionSet [MissionSet_Current].MissionValue_B) -
				(PlayerPrefs.GetInt (MissionSet [MissionSet_Current].SaveName_B, 0))) + " remaining";
		} else {
			MissionSet [MissionSet_Current].PassMissionName_B = MissionSet [MissionSet_Current].MissionName_B;
		}

		if (!MissionSet [MissionSet_Current].MissionCompleted_C) {
			MissionSet [MissionSet_Current].PassMissionName_C = MissionSet [MissionSet_Current].MissionName_C + " " + (
				(MissionSet [MissionSet_Current].MissionValue_C) -
				(PlayerPrefs.GetInt (MissionSet [MissionSet_Current].SaveName_C, 0))) + " remaining";
		} else {
			MissionSet [MissionSet_Current].PassMissionName_C = MissionSet [MissionSet_Current].MissionName_C;
		}
	}

	#endregion

	#region UPDATE POPUP STATE
	/// <summary>
	/// Drives the popup one frame at a time. Show lerps y from hidden to visible while PopUpTime
	/// climbs from 0 to 1, Idle holds the panel for two seconds, and Hide lerps it back and ends in
	/// GONE.
	/// </summary>
	void ManagePopUpVisibility() {
		
		// Without a panel the state machine stays where it is, because states only advance inside
		// this method.
		if (MissionPopUp == null) {
			return;
		}
		
		if (PState == PopUpState.GONE) {
			return;
		}

		switch (PState) {

		case PopUpState.Show:
			
			Vector3 vec_show = MissionPopUp.GetComponent<dfPanel>().Position;
			// Mathf.Lerp clamps t to the range 0 to 1, so PopUpTime running slightly past 1 still
			// places the panel exactly at the end point.
			vec_show.y = Mathf.Lerp(Pos_PopUp_Hidden, Pos_PopUp_Visible, PopUpTime);
			MissionPopUp.GetComponent<dfPanel>().Position = vec_show;

			if (PopUpTime < 1) {
				// At three units per second each slide lasts about a third of a second. At 60
				// frames per second each step adds about 0.05, so a slide takes roughly 20 frames.
				PopUpTime += Time.deltaTime * 3.0f; 
			}else{
				// The hold timer starts only after the slide-in has finished, so the popup stays
				// fully visible for the whole two seconds.
				PopUpStartTime = Time.time;
				IsPopUpVisible = true;
				PState = PopUpState.Idle;
			}
			break;
			
		case PopUpState.Hide:
			
			Vector3 vec_hide = MissionPopUp.GetComponent<dfPanel>().Position;
			vec_hide.y = Mathf.Lerp(Pos_PopUp_Visible, Pos_PopUp_Hidden, PopUpTime);
			MissionPopUp.GetComponent<dfPanel>().Position = vec_hide;
			
			if (PopUpTime < 1) {
				PopUpTime += Time.deltaTime * 3.0f; 
			}else{
				// Ending in GONE leaves the object active at its hidden position; only
				// DisableMissionPopUp deactivates it.
				PState = PopUpState.GONE;
				IsPopUpVisible = false;
			}
			break;
			
		default:
			break;
		}

		// This runs every frame outside the switch, but IsPopUpVisible is true only between the
		// end of a slide-in and this call, so the hide fires once per popup. If the slide-in ends
		// at time 10.0, hiding starts on the first frame after 12.0.
		if (IsPopUpVisible && Time.time > (PopUpStartTime + 2f)) {
			// The message is ignored for Hide, because the label is only written on Show.
			ShowOrHidePopUp (PopUpState.Hide, "Null");
			IsPopUpVisible = false;
		}
	}
	
	/// <summary>
	/// Serves both directions. Only Show activates the object and writes the label; passing Idle or
	/// GONE just stops any animation and clears the hold.
	/// </summary>
	void ShowOrHidePopUp(PopUpState Visibility, string Message){
		
		// A Show while a popup is already up restarts from the hidden position, so the panel jumps
		// back before sliding in again, and the old hold ends.
		PopUpTime = 0f;
		IsPopUpVisible = false;
		PState = Visibility;
		
		if(MissionPopUp != null && PState == PopUpState.Show)
		{
			MissionPopUp.gameObject.SetActive(true);
			// The label keeps this text until the next Show writes a new one.
			MissionPopUp.FindChild ("PopUp_Label").GetComponent<dfLabel>().Text = Message;
		}
	}

	/// <summary>
	/// Public, so it can be set in the Inspector. It must be set before Start, which reads its
	/// dfPanel position.
	/// </summary>
	public Transform MissionPopUp;
	/// <summary>
	/// The two y values filled in Start and used as the ends of the slide.
	/// </summary>
	float Pos_PopUp_Visible, Pos_PopUp_Hidden;
	/// <summary>
	/// Animation progress from 0 to 1, possibly a little beyond; each ShowOrHidePopUp call resets
	/// it to 0.
	/// </summary>
	float PopUpTime;
	/// <summary>
	/// Time.time when the slide-in finished; the hide starts two seconds later.
	/// </summary>
	float PopUpStartTime;
	/// <summary>
	/// True only while the popup rests fully shown in Idle.
	/// </summary>
	bool IsPopUpVisible;
	#endregion
	#endregion

	//
	#region UPDATE MISSION VALUES

	public void Reset_SO(){
		// A public alias for ReloadMissionSets.
		ReloadMissionSets ();
	}

	//[11:21112015] - Making some changes for new mission styles.
	public void UpdateCoinCount(){
		// Each call counts one coin. At most one branch runs, chosen by the current set and by
		// whether its coin mission is still open, and it adds 1 to that mission's saved counter.
		// For example, in set 0 with 399 saved, one coin makes 400 and the next status check
		// completes mission A.
		if (MissionSet_Current == 0 && !MissionSet [MissionSet_Current].MissionCompleted_A) {
			int Temp_coinCount = PlayerPrefs.GetInt(MissionSet [0].SaveName_A, 0 /* Default - No value */);
				Temp_coinCount++;
			PlayerPrefs.SetInt(MissionSet [0].SaveName_A, Temp_coinCount);
		} else if (MissionSet_Current == 1 && !MissionSet [MissionSet_Current].MissionCompleted_B) {
			int Temp_coinCount = PlayerPrefs.GetInt(MissionSet [1].SaveName_B, 0 /* Default - No value */);
				Temp_coinCount++;
			PlayerPrefs.SetInt(MissionSet [1].SaveName_B, Temp_coinCount);
		} else if (MissionSet_Current == 2 && !MissionSet [MissionSet_Current].MissionCompleted_B) {
			// Lane-limited coin missions count only while Player_Controller reports lane 2 or 3. A
			// coin picked up elsewhere is not credited to any mission.
			if(Player_Controller.Instance.CurrentLane == Player_Controller.LanePosition.Lane_2 ||
			   Player_Controller.Instance.CurrentLane == Player_Controller.LanePosition.Lane_3 ){
				int Temp_coinCount = PlayerPrefs.GetInt(MissionSet [2].SaveName_B, 0 /* Default - No value */);
				Temp_coinCount++;
				PlayerPrefs.SetInt(MissionSet [2].SaveName_B, Temp_coinCount);
			}
		} else if (MissionSet_Current == 3 && !MissionSet [MissionSet_Current].MissionCompleted_B) {
			int Temp_coinCount = PlayerPrefs.GetInt(MissionSet [3].SaveName_B, 0 /* Default - No value */);
			Temp_coinCount++;
			PlayerPrefs.SetInt(MissionSet [3].SaveName_B, Temp_coinCount);
		} else if (MissionSet_Current == 4 && !MissionSet [MissionSet_Current].MissionCompleted_A) {
			// Magnet-coin missions count a coin only while PowerUp_Manager reports an active
			// magnet.
			if(PowerUp_Manager.Instance.MagnetActive){
				int Temp_coinCount = PlayerPrefs.GetInt(MissionSet [4].SaveName_A, 0 /* Default - No value */);
				Temp_coinCount++;
				PlayerPrefs.SetInt(MissionSet [4].SaveName_A, Temp_coinCount);
			}
		} else if (MissionSet_Current == 7 && !MissionSet [MissionSet_Current].MissionCompleted_B) {
			if(PowerUp_Manager.Instance.MagnetActive){
				int Temp_coinCount = PlayerPrefs.GetInt(MissionSet [7].SaveName_B, 0 /* Default - No value */);
				Temp_coinCount++;
				PlayerPrefs.SetInt(MissionSet [7].SaveName_B, Temp_coinCount);
			}
		} else if (MissionSet_Current == 9 && !MissionSet [MissionSet_Current].MissionCompleted_A) {
			int Temp_coinCount = PlayerPrefs.GetInt(MissionSet [9].SaveName_A, 0 /* Default - No value */);
			Temp_coinCount++;
			PlayerPrefs.SetInt(MissionSet [9].SaveName_A, Temp_coinCount);
		} else if (MissionSet_Current == 11 && !MissionSet [MissionSet_Current].MissionCompleted_B) {
			// On main level - if 2 or 3 lane
			if(Player_Controller.Instance.CurrentLane == Player_Controller.LanePosition.Lane_2 ||
			   Player_Controller.Instance.CurrentLane == Player_Controller.LanePosition.Lane_3 ){
				int Temp_coinCount = PlayerPrefs.GetInt(MissionSet [11].SaveName_B, 0 /* Default - No value */);
				Temp_coinCount++;
				PlayerPrefs.SetInt(MissionSet [11].SaveName_B, Temp_coinCount);
			}
		} else if (MissionSet_Current == 12 && !MissionSet [MissionSet_Current].MissionCompleted_A) {
			int Temp_coinCount = PlayerPrefs.GetInt(MissionSet [12].SaveName_A, 0 /* Default - No value */);
			Temp_coinCount++;
			PlayerPrefs.SetInt(MissionSet [12].SaveName_A, Temp_coinCount);
		} else if (MissionSet_Current == 13 && !MissionSet [MissionSet_Current].MissionCompleted_C) {
			int Temp_coinCount = PlayerPrefs.GetInt(MissionSet [13].SaveName_C, 0 /* Default - No value */);
			Temp_coinCount++;
			PlayerPrefs.SetInt(MissionSet [13].SaveName_C, Temp_coinCount);
		} else if (MissionSet_Current == 14 && !MissionSet [MissionSet_Current].MissionCompleted_A) {
			if(PowerUp_Manager.Instance.MagnetActive){
				int Temp_coinCount = PlayerPrefs.GetInt(MissionSet [14].SaveName_A, 0 /* Default - No value */);
				Temp_coinCount++;
				PlayerPrefs.SetInt(MissionSet [14].SaveName_A, Temp_coinCount);
			}
		} else if (MissionSet_Current == 16 && !MissionSet [MissionSet_Current].MissionCompleted_C) {
			int Temp_coinCount = PlayerPrefs.GetInt(MissionSet [16].SaveName_C, 0 /* Default - No value */);
			Temp_coinCount++;
			PlayerPrefs.SetInt(MissionSet [16].SaveName_C, Temp_coinCount);
		} else if (MissionSet_Current == 17 && !MissionSet [MissionSet_Current].MissionCompleted_A) {
			int Temp_coinCount = PlayerPrefs.GetInt(MissionSet [17].SaveName_A, 0 /* Default - No value */);
			Temp_coinCount++;
			PlayerPrefs.SetInt(MissionSet [17].SaveName_A, Temp_coinCount);
		} else if (MissionSet_Current == 18 && !MissionSet [MissionSet_Current].MissionCompleted_B) {
			int Temp_coinCount = PlayerPrefs.GetInt(MissionSet [18].SaveName_B, 0 /* Default - No value */);
			Temp_coinCount++;
			PlayerPrefs.SetInt(MissionSet [18].SaveName_B, Temp_coinCount);
		} 

	}

	//[11:21112015] - Making some changes for new mission styles.
	//Picking up power ups really.
	public void UpdatePowerUpCount(){

		// Each call adds 1 to the current set's powerup mission if it is still open; sets without
		// such a mission ignore the call. In set 0 a single pickup raises the counter from 0 to 1,
		// which meets the target of 1.
		if (MissionSet_Current == 0 && !MissionSet [MissionSet_Current].MissionCompleted_B) {	
			int Temp_powerCount = PlayerPrefs.GetInt(MissionSet [0].SaveName_B, 0 /* Default - No value */);
			Temp_powerCount++;
			PlayerPrefs.SetInt(MissionSet [0].SaveName_B, Temp_powerCount);
		} else if (MissionSet_Current == 4 && !MissionSet [MissionSet_Current].MissionCompleted_C) {
			int Temp_powerCount = PlayerPrefs.GetInt(MissionSet [4].SaveName_C, 0 /* Default - No value */);
			Temp_powerCount++;
			PlayerPrefs.SetInt(MissionSet [4].SaveName_C, Temp_powerCount);
		} else if (MissionSet_Current == 5 && !MissionSet [MissionSet_Current].MissionCompleted_B) {
			int Temp_powerCount = PlayerPrefs.GetInt(MissionSet [5].SaveName_B, 0 /* Default - No value */);
			Temp_powerCount++;
			PlayerPrefs.SetInt(MissionSet [5].SaveName_B, Temp_powerCount);
		} else if (MissionSet_Current == 6 && !MissionSet [MissionSet_Current].MissionCompleted_C) {
			int Temp_powerCount = PlayerPrefs.GetInt(MissionSet [6].SaveName_C, 0 /* Default - No value */);
			Temp_powerCount++;
			PlayerPrefs.SetInt(MissionSet [6].SaveName_C, Temp_powerCount);
		} else if (MissionSet_Current == 17 && !MissionSet [MissionSet_Current].MissionCompleted_C) {
			int Temp_powerCount = PlayerPrefs.GetInt(MissionSet [17].SaveName_C, 0 /* Default - No value */);
			Temp_powerCount++;
			PlayerPrefs.SetInt(MissionSet [17].SaveName_C, Temp_powerCount);
		}
	}

	//
	public void UpdateScoreCount(){
		// For single-score missions the per-run float is handed to
		// GameManager.Instance.UpdateFloatScore and replaced with the result. The value saved is
		// whatever GameManager.Instance.FloatToIntFinalScore returns. Because ResetStuff zeroes
		// these keys, they only hold progress since the last reload.
		if (MissionSet_Current == 0 && !MissionSet [MissionSet_Current].MissionCompleted_C) {
			Float_M03_SS = GameManager.Instance.UpdateFloatScore(Float_M03_SS);
			PlayerPrefs.SetInt(MissionSet[0].SaveName_C, GameManager.Instance.FloatToIntFinalScore());
		} else if (MissionSet_Current == 2 && !MissionSet [MissionSet_Current].MissionCompleted_C) {
			Float_M09_SS = GameManager.Instance.UpdateFloatScore(Float_M09_SS);
			PlayerPrefs.SetInt(MissionSet[2].SaveName_C, GameManager.Instance.FloatToIntFinalScore());
		} else if (MissionSet_Current == 5 && !MissionSet [MissionSet_Current].MissionCompleted_A) {
			Float_M16_SS = GameManager.Instance.UpdateFloatScore(Float_M16_SS);
			PlayerPrefs.SetInt(MissionSet[5].SaveName_A, GameManager.Instance.FloatToIntFinalScore());
		} else if (MissionSet_Current == 8 && !MissionSet [MissionSet_Current].MissionCompleted_A) {
			// Total-score missions seed the float from the saved key once, so if 120000 is saved,
			// the first value handed to UpdateFloatScore is 120000 instead of 0. The BL_ flag then
			// stops further re-reads until ResetStuff clears it.
			if(!BL_M25_TS){
				M25_TotalScores = PlayerPrefs.GetInt (MissionSet [8].SaveName_A, 0);
				Float_M25_TS = M25_TotalScores;
				BL_M25_TS = true;
			}
			Float_M25_TS = GameManager.Instance.UpdateFloatScore(Float_M25_TS);
			// The saved total comes from FloatToIntFinalScore rather than from the float updated
			// on the previous line.
			M25_TotalScores = GameManager.Instance.FloatToIntFinalScore();
			PlayerPrefs.SetInt(MissionSet[8].SaveName_A, M25_TotalScores);	//Save and current total score keep updating.
		} else if (MissionSet_Current == 9 && !MissionSet [MissionSet_Current].MissionCompleted_B) {
			Float_M29_SS = GameManager.Instance.UpdateFloatScore(Float_M29_SS);
			PlayerPrefs.SetInt(MissionSet[9].SaveName_B, GameManager.Instance.FloatToIntFinalScore());
		} else if (MissionSet_Current == 10 && !MissionSet [MissionSet_Current].MissionCompleted_B) {
			if(!BL_M32_TS){
				M32_TotalScores = PlayerPrefs.GetInt (MissionSet [10].SaveName_B, 0);
				Float_M32_TS = M32_TotalScores;
				BL_M32_TS = true;
			}
			Float_M32_TS = GameManager.Instance.UpdateFloatScore(Float_M32_TS);
			M32_TotalScores = GameManager.Instance.FloatToIntFinalScore();
			PlayerPrefs.SetInt(MissionSet[10].SaveName_B, M32_TotalScores);	//Save and current total score keep updating.
		} else if (MissionSet_Current == 13 && !MissionSet [MissionSet_Current].MissionCompleted_B) {
			Float_M41_SS = GameManager.Instance.UpdateFloatScore(Float_M41_SS);
			PlayerPrefs.SetInt(MissionSet[13].SaveName_B, GameManager.Instance.FloatToIntFinalScore());
		} else if (MissionSet_Current == 15 && !MissionSet [MissionSet_Current].MissionCompleted_C) {
			if(!BL_M48_TSWJ){
				M48_TotalScoresWJ = PlayerPrefs.GetInt (MissionSet [15].SaveName_C, 0);
				Float_M48_TSWJ = M48_TotalScoresWJ;
				BL_M48_TSWJ = true;
			}
			Float_M48_TSWJ = GameManager.Instance.UpdateFloatScore(Float_M48_TSWJ);
			M48_TotalScoresWJ = GameManager.Instance.FloatToIntFinalScore();
			PlayerPrefs.SetInt(MissionSet[15].SaveName_C, M48_TotalScoresWJ);
		} else if (MissionSet_Current == 16 && !MissionSet [MissionSet_Current].MissionCompleted_A) {
			if(!BL_M49_TS){
				M49_TotalScores = PlayerPrefs.GetInt (MissionSet [16].SaveName_A, 0);
				Float_M49_TS = M49_TotalScores;
				BL_M49_TS = true;
			}
			Float_M49_TS = GameManager.Instance.UpdateFloatScore(Float_M49_TS);
			M49_TotalScores = GameManager.Instance.FloatToIntFinalScore();
			PlayerPrefs.SetInt(MissionSet[16].SaveName_A, M49_TotalScores);	//Save and current total score keep updating.
		} else if (MissionSet_Current == 17 && !MissionSet [MissionSet_Current].MissionCompleted_B) {
			if(!BL_M53_TSWR){
				M53_TotalScoresWR = PlayerPrefs.GetInt (MissionSet [17].SaveName_B, 0);
				Float_M53_TSWR = M53_TotalScoresWR;
				BL_M53_TSWR = true;
			}
			Float_M53_TSWR = GameManager.Instance.UpdateFloatScore(Float_M53_TSWR);
			M53_TotalScoresWR = GameManager.Instance.FloatToIntFinalScore();
			PlayerPrefs.SetInt(MissionSet[17].SaveName_B, M53_TotalScoresWR);
		} else if (MissionSet_Current == 19 && !MissionSet [MissionSet_Current].MissionCompleted_B) {
			// Score for set 19 B is gathered only while no magnet is active. UpdateMagnetCount
			// zeroes this counter when a magnet is picked up.
			if(!PowerUp_Manager.Instance.MagnetActive){
				if(!BL_M59_TSWM){
					M59_TotalScoresWM = PlayerPrefs.GetInt (MissionSet [19].SaveName_B, 0);
					Float_M59_TSWM = M59_TotalScoresWM;
					BL_M59_TSWM = true;
				}
				Float_M59_TSWM = GameManager.Instance.UpdateFloatScore(Float_M59_TSWM);
				M59_TotalScoresWM = GameManager.Instance.FloatToIntFinalScore();
				PlayerPrefs.SetInt(MissionSet[19].SaveName_B, M59_TotalScoresWM);
			}
		}
	}

	//[11:21112015] - Updating this function for all the jumps then
	//dividing and assigning it to respective missions.
	public void UpdateJumpCount(){
		// To sync with missions.
		if (MissionSet_Current == 1 && !MissionSet [MissionSet_Current].MissionCompleted_A) {
			// GetInt without a default reads 0 for a missing key, the same as passing 0. Each call
			// counts one jump for the current set's open jump mission.
			int Temp_jumpCount = PlayerPrefs.GetInt(MissionSet [1].SaveName_A /* Default - No value */);
			Temp_jumpCount++;
			PlayerPrefs.SetInt(MissionSet [1].SaveName_A, Temp_jumpCount);
		} else if (MissionSet_Current == 3 && !MissionSet [MissionSet_Current].MissionCompleted_A) {
			int Temp_jumpCount = PlayerPrefs.GetInt(MissionSet [3].SaveName_A /* Default - No value */);
			Temp_jumpCount++;
			PlayerPrefs.SetInt(MissionSet [3].SaveName_A, Temp_jumpCount);
		} else if (MissionSet_Current == 10 && !MissionSet [MissionSet_Current].MissionCompleted_C) {
			int Temp_jumpCount = PlayerPrefs.GetInt(MissionSet [10].SaveName_C /* Default - No value */);
			Temp_jumpCount++;
			PlayerPrefs.SetInt(MissionSet [10].SaveName_C, Temp_jumpCount);
		} else if (MissionSet_Current == 11 && !MissionSet [MissionSet_Current].MissionCompleted_C) {
			// Lane-limited jumps count only in lane 1 or 4.
			if(Player_Controller.Instance.CurrentLane == Player_Controller.LanePosition.Lane_1 || Player_Controller.Instance.CurrentLane == Player_Controller.LanePosition.Lane_4){
				int Temp_jumpCount = PlayerPrefs.GetInt(MissionSet [11].SaveName_C /* Default - No value */);
				Temp_jumpCount++;
				PlayerPrefs.SetInt(MissionSet [11].SaveName_C, Temp_jumpCount);
			}
		} else if (MissionSet_Current == 13 && !MissionSet [MissionSet_Current].MissionCompleted_A) {
			int Temp_jumpCount = PlayerPrefs.GetInt(MissionSet [13].SaveName_A /* Default - No value */);
			Temp_jumpCount++;
			PlayerPrefs.SetInt(MissionSet [13].SaveName_A, Temp_jumpCount);
		} else if (MissionSet_Current == 15) {
			// In set 15 one jump has two effects, so B and C are checked separately rather than in
			// the outer condition. B gains a jump, and C's saved score counter is zeroed while C
			// is still open.
			if(!MissionSet [15].MissionCompleted_B) {
				int Temp_jumpCount = PlayerPrefs.GetInt(MissionSet [15].SaveName_B /* Default - No value */);
				Temp_jumpCount++;
				PlayerPrefs.SetInt(MissionSet [15].SaveName_B, Temp_jumpCount);
			}
			if(!MissionSet [15].MissionCompleted_C) {
				PlayerPrefs.SetInt(MissionSet [15].SaveName_C, 0);	//reset the jump count to '0' as we just need the score for this mission.
			}
		} else if (MissionSet_Current == 17 && !MissionSet [MissionSet_Current].MissionCompleted_A) {
			// A jump in set 17 zeroes mission A's coin counter, so the coins must be collected
			// with no jump in between; 60 coins followed by a jump leaves 0.
			PlayerPrefs.SetInt(MissionSet [17].SaveName_A, 0);
		}
	}

	//[11:21112015] - Making some changes for new mission styles.
	public void UpdateRollCount(){

		// Each call counts one slide for the current set's open slide mission, subject to a lane
		// limit where the mission has one.
		if (MissionSet_Current == 4 && !MissionSet [MissionSet_Current].MissionCompleted_B) {
			int Temp_rollCount = PlayerPrefs.GetInt(MissionSet [4].SaveName_B, 0 /* Default - No value */);
			Temp_rollCount++;
			PlayerPrefs.SetInt(MissionSet [4].SaveName_B, Temp_rollCount);
		} else if (MissionSet_Current == 6 && !MissionSet [MissionSet_Current].MissionCompleted_B) {
			if(Player_Controller.Instance.CurrentLane == Player_Controller.LanePosition.Lane_3 ||
			   Player_Controller.Instance.CurrentLane == Player_Controller.LanePosition.Lane_4 ){
				int Temp_rollCount = PlayerPrefs.GetInt(MissionSet [6].SaveName_B /* Default - No value */);
				Temp_rollCount++;
				PlayerPrefs.SetInt(MissionSet [6].SaveName_B, Temp_rollCount);
			}
		} else if (MissionSet_Current == 7 && !MissionSet [MissionSet_Current].MissionCompleted_C) {
			int Temp_rollCount = PlayerPrefs.GetInt(MissionSet [7].SaveName_C /* Default - No value */);
			Temp_rollCount++;
			PlayerPrefs.SetInt(MissionSet [7].SaveName_C, Temp_rollCount);
		} else if (MissionSet_Current == 12 && !MissionSet [MissionSet_Current].MissionCompleted_B) {
			// On main level - if 1 or 4 lane
			if(Player_Controller.Instance.CurrentLane == Player_Controller.LanePosition.Lane_1 ||
			   Player_Controller.Instance.CurrentLane == Player_Controller.LanePosition.Lane_4 ){
				int Temp_rollCount = PlayerPrefs.GetInt(MissionSet [12].SaveName_B, 0 /* Default - No value */);
				Temp_rollCount++;
				PlayerPrefs.SetInt(MissionSet [12].SaveName_B, Temp_rollCount);
			}
		} else if (MissionSet_Current == 15 && !MissionSet [MissionSet_Current].MissionCompleted_A) {
			int Temp_rollCount = PlayerPrefs.GetInt(MissionSet [15].SaveName_A /* Default - No value */);
			Temp_rollCount++;
			PlayerPrefs.SetInt(MissionSet [15].SaveName_A, Temp_rollCount);
		} else if (MissionSet_Current == 17) {
			if(!MissionSet [17].MissionCompleted_B) {
				// A slide in set 17 zeroes mission B's score counter while B is open, so that
				// score has to be built without sliding.
				PlayerPrefs.SetInt(MissionSet [17].SaveName_B, 0);
			}
		} else if (MissionSet_Current == 18 && !MissionSet [MissionSet_Current].MissionCompleted_A) {
			if(Player_Controller.Instance.CurrentLane == Player_Controller.LanePosition.Lane_2 ||
			   Player_Controller.Instance.CurrentLane == Player_Controller.LanePosition.Lane_3 ){
				int Temp_rollCount = PlayerPrefs.GetInt(MissionSet [18].SaveName_A /* Default - No value */);
				Temp_rollCount++;
				PlayerPrefs.SetInt(MissionSet [18].SaveName_A, Temp_rollCount);
			}
		}
	}

	/// <summary>
	/// This method uses separate ifs instead of an else chain, but MissionSet_Current can match
	/// only one of them per call. Each branch counts one magnet pickup for the open magnet mission.
	/// </summary>
	public void UpdateMagnetCount(){
		if (MissionSet_Current == 1 && !MissionSet [MissionSet_Current].MissionCompleted_C) {
			int Temp_powerCount = PlayerPrefs.GetInt(MissionSet [1].SaveName_C, 0 /* Default - No value */);
			Temp_powerCount++;
			PlayerPrefs.SetInt(MissionSet [1].SaveName_C, Temp_powerCount);
		}

		if (MissionSet_Current == 9 && !MissionSet [MissionSet_Current].MissionCompleted_C) {
			int Temp_powerCount = PlayerPrefs.GetInt(MissionSet [9].SaveName_C /* Default - No value */);
			Temp_powerCount++;
			PlayerPrefs.SetInt(MissionSet [9].SaveName_C, Temp_powerCount);
		}

		if (MissionSet_Current == 10 && !MissionSet [MissionSet_Current].MissionCompleted_A) {
			int Temp_powerCount = PlayerPrefs.GetInt(MissionSet [10].SaveName_A, 0 /* Default - No value */);
			Temp_powerCount++;
			PlayerPrefs.SetInt(MissionSet [10].SaveName_A, Temp_powerCount);
		}

		if (MissionSet_Current == 19) {
			if(!MissionSet [19].MissionCompleted_A) {
				int Temp_powerCount = PlayerPrefs.GetInt(MissionSet [19].SaveName_A /* Default - No value */);
				Temp_powerCount++;
				PlayerPrefs.SetInt(MissionSet [19].SaveName_A, Temp_powerCount);
			}
			if(!MissionSet [19].MissionCompleted_B) {
				// Taking a magnet in set 19 wipes mission B's progress, so that score has to be
				// made with no magnet pickup in between.
				PlayerPrefs.SetInt(MissionSet [19].SaveName_B, 0);	//reset the true score value to '0' as we just need the score for this mission.
			}
		}
	}

	//[11:21112015] - Making some changes for new mission styles.
	public void UpdateStumbleCount(){

		// Each call counts one stumble for the current set's open stumble mission; for example,
		// set 3 C at 9 becomes 10, which meets its target.
		if (MissionSet_Current == 3 && !MissionSet [MissionSet_Current].MissionCompleted_C) {
			int Temp_stumbleCount = PlayerPrefs.GetInt(MissionSet [3].SaveName_C /* Default - No value */);
			Temp_stumbleCount++;
			PlayerPrefs.SetInt(MissionSet [3].SaveName_C, Temp_stumbleCount);
		} else if (MissionSet_Current == 6 && !MissionSet [MissionSet_Current].MissionCompleted_A) {
			int Temp_stumbleCount = PlayerPrefs.GetInt(MissionSet [6].SaveName_A /* Default - No value */);
			Temp_stumbleCount++;
			PlayerPrefs.SetInt(MissionSet [6].SaveName_A, Temp_stumbleCount);
		} else if (MissionSet_Current == 8 && !MissionSet [MissionSet_Current].MissionCompleted_C) {
			int Temp_stumbleCount = PlayerPrefs.GetInt(MissionSet [8].SaveName_C /* Default - No value */);
			Temp_stumbleCount++;
			PlayerPrefs.SetInt(MissionSet [8].SaveName_C, Temp_stumbleCount);
		} else if (MissionSet_Current == 16 && !MissionSet [MissionSet_Current].MissionCompleted_B) {
			int Temp_stumbleCount = PlayerPrefs.GetInt(MissionSet [16].SaveName_B /* Default - No value */);
			Temp_stumbleCount++;
			PlayerPrefs.SetInt(MissionSet [16].SaveName_B, Temp_stumbleCount);
		} else if (MissionSet_Current == 19 && !MissionSet [MissionSet_Current].MissionCompleted_C) {
			int Temp_stumbleCount = PlayerPrefs.GetInt(MissionSet [19].SaveName_C, 0 /* Default - No value */);
			Temp_stumbleCount++;
			PlayerPrefs.SetInt(MissionSet [19].SaveName_C, Temp_stumbleCount);
		}

	}

	//
	public void Update2XCount(){	//[11:21112015] - Making some changes for new mission styles.
		// Counts one 2X pickup, for set 11 A or set 14 C while that mission is open.
		if (MissionSet_Current == 11 && !MissionSet [MissionSet_Current].MissionCompleted_A) {
			int Temp_powerCount = PlayerPrefs.GetInt(MissionSet [11].SaveName_A /* Default - No value */);
			Temp_powerCount++;
			PlayerPrefs.SetInt(MissionSet [11].SaveName_A, Temp_powerCount);
		} else if (MissionSet_Current == 14 && !MissionSet [MissionSet_Current].MissionCompleted_C) {
			int Temp_powerCount = PlayerPrefs.GetInt(MissionSet [14].SaveName_C /* Default - No value */);
			Temp_powerCount++;
			PlayerPrefs.SetInt(MissionSet [14].SaveName_C, Temp_powerCount);
		}
	}

	//
	public void UpdateShieldCount(){
		// Counts one shield pickup, for set 5 C or set 12 C while that mission is open.
		if (MissionSet_Current == 5 && !MissionSet [MissionSet_Current].MissionCompleted_C) {
			int Temp_powerCount = PlayerPrefs.GetInt(MissionSet [5].SaveName_C /* Default - No value */);
			Temp_powerCount++;
			PlayerPrefs.SetInt(MissionSet [5].SaveName_C, Temp_powerCount);
		} else if (MissionSet_Current == 12 && !MissionSet [MissionSet_Current].MissionCompleted_C) {
			int Temp_powerCount = PlayerPrefs.GetInt(MissionSet [12].SaveName_C /* Default - No value */);
			Temp_powerCount++;
			PlayerPrefs.SetInt(MissionSet [12].SaveName_C, Temp_powerCount);
		}
	}

	//
	public void UpdateTurboCount(){
		// Counts one turbo pickup; only set 2 A has a turbo mission.
		if (MissionSet_Current == 2 && !MissionSet [MissionSet_Current].MissionCompleted_A) {
			int Temp_powerCount = PlayerPrefs.GetInt(MissionSet [2].SaveName_A, 0 /* Default - No value */);
			Temp_powerCount++;
			PlayerPrefs.SetInt(MissionSet [2].SaveName_A, Temp_powerCount);
		}
	}

	//
	public void UpdateBarrierJumpCount(){
		// Counts one jump over a barrier, for set 7 A or set 14 B while that mission is open.
		if (MissionSet_Current == 7 && !MissionSet [MissionSet_Current].MissionCompleted_A) {
			int Temp_jumpCount = PlayerPrefs.GetInt(MissionSet [7].SaveName_A, 0 /* Default - No value */);
			Temp_jumpCount++;
			PlayerPrefs.SetInt(MissionSet [7].SaveName_A, Temp_jumpCount);
		} else if (MissionSet_Current == 14 && !MissionSet [MissionSet_Current].MissionCompleted_B) {
			int Temp_jumpCount = PlayerPrefs.GetInt(MissionSet [14].SaveName_B, 0 /* Default - No value */);
			Temp_jumpCount++;
			PlayerPrefs.SetInt(MissionSet [14].SaveName_B, Temp_jumpCount);
		}
	}

	//
	public void UpdateBarrierRollCount(){
		// Counts one slide under a barrier; only set 8 B uses it.
		if (MissionSet_Current == 8 && !MissionSet [MissionSet_Current].MissionCompleted_B) {
			int Temp_rollCount = PlayerPrefs.GetInt(MissionSet [8].SaveName_B /* Default - No value */);
			Temp_rollCount++;
			PlayerPrefs.SetInt(MissionSet [8].SaveName_B, Temp_rollCount);
		}
	}

	//
	void UpdateStayInLane(){

		// Unlike the other counters, this one is called every frame from LateUpdate. While set 18
		// A is open, its saved counter follows the whole seconds spent in lane 1 or 4.
		if (MissionSet_Current == 18 && !MissionSet [MissionSet_Current].MissionCompleted_A) {

			if(Player_Controller.Instance.CurrentLane == Player_Controller.LanePosition.Lane_1 || Player_Controller.Instance.CurrentLane == Player_Controller.LanePosition.Lane_4) {

				IsPlayer_LaneCentre = true;

				int int_StayInLane = PlayerPrefs.GetInt (MissionSet [18].SaveName_A, 0 /* Default - No value */);

				TimeVal += Time.deltaTime;

				// The cast drops the fraction, so 2.7 seconds saves 2.
				int_StayInLane = (int)TimeVal;

				PlayerPrefs.SetInt (MissionSet [18].SaveName_A, int_StayInLane);
			
			} else {

				// Only the first frame outside lanes 1 and 4 clears the timer and the counter; the
				// flag stops later frames from writing the key again.
				if(IsPlayer_LaneCentre) {

					TimeVal = 0;

					PlayerPrefs.SetInt (MissionSet [18].SaveName_A, 0);

					IsPlayer_LaneCentre = false;
				}

			}
		}
	}

	//[11:21112015] - Making it compatible to new mission style and calcs.
	public void UpdateMissionValues(Transform missionSetParent){
		
		// A null parent logs a message and returns without touching any state.
		if(missionSetParent == null) {
			Debug.Log("UpdateMissionValues - missionSetParent is NULL");
			return;
		}	
		
		// Builds the PassMissionName text first, then runs the status check so flags for targets
		// reached since the last frame are up to date before the rows read them.
		UpdateMissionRemainingValues ();
		
		UpdateMissionStatus ();
		
		// Child names must match the scene. FindChild returns null for a missing child, and the
		// calls below would then throw.
		Transform missionSet01 = missionSetParent.FindChild("Mission_01");
		Transform missionSet02 = missionSetParent.FindChild("Mission_02");
		Transform missionSet03 = missionSetParent.FindChild("Mission_03");

		Transform lbl_NextLevel = missionSetParent.FindChild("LBL_NxtScoreLevel");
		Transform lbl_Mission = missionSetParent.FindChild("LBL_Congrats");
		
		// The label shows the multiplier earned by finishing this set. Multiplier_Local is
		// MissionSet_Current + 1, so the next one is + 2, and set 3 shows "Missions to Level up -
		// x5".
		string info = "Missions to Level up - x";
		
		if(MissionSet_Current < MissionSet.Length) {
			
			// Each row gets its prepared text. The progress sprite shows while the mission is open
			// and the OK sprite once it is done, so exactly one of the two is visible.
			missionSet01.FindChild("Mission_Label").GetComponent<dfLabel>().Text = MissionSet [MissionSet_Current].PassMissionName_A;
			missionSet02.FindChild("Mission_Label").GetComponent<dfLabel>().Text = MissionSet [MissionSet_Current].PassMissionName_B;
			missionSet03.FindChild("Mission_Label").GetComponent<dfLabel>().Text = MissionSet [MissionSet_Current].PassMissionName_C;
			
			missionSet01.FindChild("Mission_PG").GetComponent<dfSprite>().IsVisible = !(MissionSet [MissionSet_Current].MissionCompleted_A);
			missionSet01.FindChild("Misson_OK").GetComponent<dfSprite>().IsVisible = (MissionSet [MissionSet_Current].MissionCompleted_A);
			
			missionSet02.FindChild("Mission_PG").GetComponent<dfSprite>().IsVisible = !(MissionSet [MissionSet_Current].MissionCompleted_B);
			missionSet02.FindChild("Misson_OK").GetComponent<dfSprite>().IsVisible = (MissionSet [MissionSet_Current].MissionCompleted_B);
			
			missionSet03.FindChild("Mission_PG").GetComponent<dfSprite>().IsVisible = !(MissionSet [MissionSet_Current].MissionCompleted_C);
			missionSet03.FindChild("Misson_OK").GetComponent<dfSprite>().IsVisible = (MissionSet [MissionSet_Current].MissionCompleted_C);
			
			// Index 19 is the last of the 20 sets, so there is no further multiplier to show.
			if(MissionSet_Current == 19) {
				lbl_NextLevel.GetComponent<dfLabel>().Text = "FINAL MISSION SET";
			} else {
				lbl_NextLevel.GetComponent<dfLabel>().Text = info + (MissionSet_Current + 2);
			}
			
			// The congratulation label stays hidden until every set is done.
			lbl_Mission.GetComponent<dfLabel>().IsEnabled = false;
			lbl_Mission.GetComponent<dfLabel>().IsVisible = false;
			
		} else {
			
			// After all 20 sets the three rows and the level label are hidden, and only the
			// congratulation label shows.
			missionSet01.GetComponent<dfPanel>().IsEnabled = false;
			missionSet01.GetComponent<dfPanel>().IsVisible = false;
			
			missionSet02.GetComponent<dfPanel>().IsEnabled = false;
			missionSet02.GetComponent<dfPanel>().IsVisible = false;
			
			missionSet03.GetComponent<dfPanel>().IsEnabled = false;
			missionSet03.GetComponent<dfPanel>().IsVisible = false;
			
			lbl_NextLevel.GetComponent<dfLabel>().IsEnabled = false;
			lbl_NextLevel.GetComponent<dfLabel>().IsVisible = false;
			
			lbl_Mission.GetComponent<dfLabel>().IsEnabled = true;
			lbl_Mission.GetComponent<dfLabel>().IsVisible = true;
		}
	}

	//Update checks
	public bool isMagnetPowerUpNeededForCurrentMission () {

			// Once all 20 sets are done there is no current set, and nothing is needed. It
			// matches words in the lowercased name text, so rewording a name changes the result.
			// "Pick one powerup." does not contain "powerups" and gives false. "magnet" also
			// matches the magnet-coin missions.
			if (MissionSet_Current >= MissionSet.Length) {
				return false;
			}
			// Checks A, then B, then C, and returns true at the first open mission whose
			// lowercased name matches. A completed mission is skipped even if its name matches.
			if (!MissionSet [MissionSet_Current].MissionCompleted_A) {
				if (MissionSet [MissionSet_Current].MissionName_A.ToLower().Contains ("magnet") || MissionSet [MissionSet_Current].MissionName_A.ToLower().Contains ("powerups")) {
						return true;
				}
			}
			
			if (!MissionSet [MissionSet_Current].MissionCompleted_B) {
					if (MissionSet [MissionSet_Current].MissionName_B.ToLower().Contains ("magnet") || MissionSet [MissionSet_Current].MissionName_B.ToLower().Contains ("powerups")) {
						return true;
				}
			}

			if (!MissionSet [MissionSet_Current].MissionCompleted_C) {
				if (MissionSet [MissionSet_Current].MissionName_C.ToLower().Contains ("magnet") || MissionSet [MissionSet_Current].MissionName_C.ToLower().Contains ("powerups")) {
					return true;
				}
			}

		return false;
	}
	
	public bool isShieldPowerUpNeededForCurrentMission () {
		
		// Matches "shields", as in "Pickup 5 Shields in total."; the singular would not match.
		// Nothing is needed once all 20 sets are done.
		if (MissionSet_Current >= MissionSet.Length) {
			return false;
		}
		// Same order and rule as the magnet check: only open missions are tested, and the first
		// match returns.
		if (!MissionSet [MissionSet_Current].MissionCompleted_A) {
			if (MissionSet [MissionSet_Current].MissionName_A.ToLower().Contains("shields")) {
				return true;
			}
		}
		
		if (!MissionSet [MissionSet_Current].MissionCompleted_B) {
			if (MissionSet [MissionSet_Current].MissionName_B.ToLower().Contains ("shields")) {
				return true;
			}
		}
		
		if (!MissionSet [MissionSet_Current].MissionCompleted_C) {
			if (MissionSet [MissionSet_Current].MissionName_C.ToLower().Contains ("shields")) {
				return true;
			}
		}
		
		return false;
	}

	public bool isTurboPowerUpNeededForCurrentMission () {
		
		// Only set 2 mission A contains "turbo". Nothing is needed once all 20 sets are done.
		if (MissionSet_Current >= MissionSet.Length) {
			return false;
		}
		// Tested in A, B, C order; a completed turbo mission no longer counts.
		if (!MissionSet [MissionSet_Current].MissionCompleted_A) {
			if (MissionSet [MissionSet_Current].MissionName_A.ToLower().Contains("turbo")) {
				return true;
			}
		}
		 
		if (!MissionSet [MissionSet_Current].MissionCompleted_B) {
			if (MissionSet [MissionSet_Current].MissionName_B.ToLower().Contains ("turbo")) {
				return true;
			}
		}
		
		if (!MissionSet [MissionSet_Current].MissionCompleted_C) {
			if (MissionSet [MissionSet_Current].MissionName_C.ToLower().Contains ("turbo")) {
				return true;
			}
		}
		
		return false;
	}

#endregion

	//
	#region UPDATE MISSION STATUS FOR UI USAGE, NOT OVER EVERY FRAME - means a bit hacky.
	public bool GetMissionStatus(int misssionCount){
		// 0 is A, 1 is B, and any other value, negative included, is C. Once all 20 sets are
		// done, every mission reads as complete.
		if (MissionSet_Current >= MissionSet.Length) {
			return true;
		}
		// Reads only the in-memory flag, so a key written by SkipCurrentMission is seen only after
		// ReloadMissionSets has copied it into the flag.
		if (misssionCount == 0) {
			return MissionSet [MissionSet_Current].MissionCompleted_A;
		} else if (misssionCount == 1) {
			return MissionSet [MissionSet_Current].MissionCompleted_B;
		} else {
			return MissionSet [MissionSet_Current].MissionCompleted_C;
		}
	}

	/// <summary>
	/// Returns the plain name, without the remaining count that PassMissionName carries.
	/// </summary>
	public string GetMissionName(int misssionCount){
		// Same mapping as GetMissionStatus: 0 is A, 1 is B, anything else is C. There is no name
		// once all 20 sets are done.
		if (MissionSet_Current >= MissionSet.Length) {
			return string.Empty;
		}
		if (misssionCount == 0) {
			return MissionSet [MissionSet_Current].MissionName_A;
		} else if (misssionCount == 1) {
			return MissionSet [MissionSet_Current].MissionName_B;
		} 

		return MissionSet [MissionSet_Current].MissionName_C;
	}

	// Score Level Up PopUp.
	void CheckForScoreLevelUp() {
		// A mission counts if its flag is set or its saved key is above zero. The key check lets a
		// mission just marked by SkipCurrentMission count before ReloadMissionSets copies it into
		// the flag. MissionSet is indexed directly, so MissionSet_Current must be below 20 when
		// this is called.
		if (MissionSet [MissionSet_Current].MissionCompleted_A || (PlayerPrefs.GetInt(MissionSet [MissionSet_Current].MCString_A, 0 /* No value */) > 0)) {
			
			if (MissionSet [MissionSet_Current].MissionCompleted_B || (PlayerPrefs.GetInt(MissionSet [MissionSet_Current].MCString_B, 0 /* No value */) > 0)) {
				
				if (MissionSet [MissionSet_Current].MissionCompleted_C || (PlayerPrefs.GetInt(MissionSet [MissionSet_Current].MCString_C, 0 /* No value */) > 0)) 
				{

						PluginManager.Instance.HideTopBannerAd();

						// The text names the next multiplier, so finishing set 4 shows "Score
						// Level Up - 6x Missions Complete".
						ShowOrHidePopUp (PopUpState.Show, "Score Level Up - " + (MissionSet_Current + 2) + "x Missions Complete");
						SoundManager.Instance.Play_PowerUpSound();
				}
			}
		}
	}

	//[12:21112015] - Marks the chosen mission as complete, shows the level up popup
	//if the set is done and then rebuilds the mission state.
	public void SkipCurrentMission(int subMissionCount) {
		// 1 marks B, 2 marks C and any other value marks A. Only the saved key is written here;
		// the flag follows when ReloadMissionSets runs CheckForMissionState. MissionSet_Current
		// must be below 20.
		switch (subMissionCount) {
		
		case 1:
			PlayerPrefs.SetInt (MissionSet [MissionSet_Current].MCString_B, 1);
			break;
			
		case 2:
			PlayerPrefs.SetInt (MissionSet [MissionSet_Current].MCString_C, 1);
			break;
			
		default:
			PlayerPrefs.SetInt (MissionSet [MissionSet_Current].MCString_A, 1);
			break;
		}
		
		//Now check for text pop up and create new mission.
		CheckForScoreLevelUp();
		// Reloading also runs ResetStuff, which zeroes the per-run counters it lists and
		// recomputes the index, so a completed set moves the player on to the next one. If
		// UpdateMissionStatus then completes another mission, its popup replaces the level-up
		// message.
		ReloadMissionSets ();
	}

	/// <summary>
	/// The cost grows by 200 per set from 1500 and is capped at 4400; B then adds 300 and C adds
	/// 500, while any other value adds nothing. Set 5 costs 2500 for A and 2800 for B. From set 15
	/// on, the base stays at 4400, so the highest cost is 4900 for C.
	/// </summary>
	public int NextMissionSkipCoinCount(int subMissionCount) {

		// Default starting is 1500, with increment by 200 per stage.
		int nextMission_Coint = 1500 + (MissionSet_Current * 200);

		//Check max threshold.
		if (nextMission_Coint > 4400) {
			nextMission_Coint = 4400;
		}

		if (subMissionCount == 1) {
			nextMission_Coint += 300;
		} else if (subMissionCount == 2) {
			nextMission_Coint += 500;
		}

		return nextMission_Coint;
	}

	#endregion
}
