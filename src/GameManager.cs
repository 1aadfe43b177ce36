using UnityEngine;

/// <summary>
/// Keeps the run (running state, score, coins) and the saved totals, ends the run on a fatal hit
/// and resets every scene object when the player goes back to the main menu.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager Instance;

	public Transform PauseUI;

	public int GameLaunches;
	public bool IsPlayerRunning = false;
	public int Multiplier_Local = 1;

	public int RunScore;
	public int RunCoins;

	private float FloatRunScore;
	private float ScoreGain;
	private float FinalScore;

	void Awake()
	{
		Instance = this;

		// Counted once per start of the game, since the Game scene loads once.
		GameLaunches = PlayerPrefs.GetInt("GameLaunches", 0) + 1;
		PlayerPrefs.SetInt("GameLaunches", GameLaunches);
	}

	void Update()
	{
		if (!IsPlayerRunning)
		{
			return;
		}

		// This frame's gain is the distance run times the multiplier, doubled while 2X is on.
		ScoreGain = GameAttributes.Instance.MoveSpeed * Time.deltaTime * Multiplier_Local;
		if (PowerUp_Manager.Instance.DoubleXActive)
		{
			ScoreGain *= 2;
		}

		FloatRunScore = UpdateFloatScore(FloatRunScore);
		RunScore = FloatToIntFinalScore();

		Mgr_Missions.Instance.UpdateScoreCount();
	}

	public void StartGame()
	{
		RunScore = 0;
		RunCoins = 0;
		FloatRunScore = 0;
		IsPlayerRunning = true;
	}

	/// <summary>
	/// Returns the value plus this frame's score gain and remembers the result for
	/// FloatToIntFinalScore.
	/// </summary>
	public float UpdateFloatScore(float Score)
	{
		FinalScore = Score + ScoreGain;
		return FinalScore;
	}

	public int FloatToIntFinalScore()
	{
		return (int)FinalScore;
	}

	public void UpdateCoinCount()
	{
		RunCoins++;
		SetCoinCount(GetTotalCoins() + 1);
		Mgr_Missions.Instance.UpdateCoinCount();
	}

	public void UpdateStarCount()
	{
		Mgr_DailyMissions.Instance.UpdateStarCount();
	}

	/// <summary>
	/// A fatal hit: the run stops, a higher score is saved as the best, and the game-over menu
	/// shows the run.
	/// </summary>
	public void GameOver()
	{
		IsPlayerRunning = false;

		if (RunScore > GetMaxScore())
		{
			PlayerPrefs.SetInt("MaxScore", RunScore);
		}

		GameOver_Controller.Instance.ShowHide_GameOverMenu(true);
	}

	/// <summary>
	/// Back to the main menu: every scene object is reset for the next run.
	/// </summary>
	public void Reset_SO()
	{
		IsPlayerRunning = false;

		ObstacleManager.Instance.Reset_SO();
		PowerUp_Manager.Instance.Reset_SO();
		Mgr_Missions.Instance.Reset_SO();
		Mgr_DailyMissions.Instance.Reset_SO();
		Startup_Controller.Instance.Reset_SO();
		CinematicManager.Instance.Reset_SO();
		SoundManager.Instance.ResetCoinPitch();
		Player_Controller.Instance.Reset_SO();

		MainUI_Controller.Instance.ShowHide_MainUI(true);
	}

	public void ShowHide_PauseUI(bool Show)
	{
		PauseUI.GetComponent<dfPanel>().IsEnabled = Show;
		PauseUI.GetComponent<dfPanel>().IsVisible = Show;
	}

	public int GetTotalCoins()
	{
		return PlayerPrefs.GetInt("TotalCoins", 0);
	}

	public void SetCoinCount(int Count)
	{
		PlayerPrefs.SetInt("TotalCoins", Count);
	}

	/// <summary>
	/// Health kits are saved as keys.
	/// </summary>
	public int GetTotalKeys()
	{
		return PlayerPrefs.GetInt("TotalKeys", 0);
	}

	public void SetKeyCount(int Count)
	{
		PlayerPrefs.SetInt("TotalKeys", Count);
	}

	public void CloseDailyMissionData()
	{
		PlayerPrefs.Save();
	}

	public int GetMaxScore()
	{
		return PlayerPrefs.GetInt("MaxScore", 0);
	}

	public int getAdsFree()
	{
		return PlayerPrefs.GetInt("AdsFree", 0);
	}

	/// <summary>
	/// Set only by a paid remove-ads purchase.
	/// </summary>
	public void setAdsFree()
	{
		PlayerPrefs.SetInt("AdsFree", 1);
	}

	public int TutorialsShownCount()
	{
		return PlayerPrefs.GetInt("TutorialsShown", 0);
	}

	public void SetTutorialsShownCount(int Count)
	{
		PlayerPrefs.SetInt("TutorialsShown", Count);
	}
}
