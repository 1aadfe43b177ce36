using UnityEngine;

/// <summary>
/// Game-over menu: shows the run's score and coins, goes back to the main menu or shares a
/// screenshot.
/// </summary>
public class GameOver_Controller : MonoBehaviour
{
	public static GameOver_Controller Instance;

	public dfLabel Lbl_Score;
	public dfLabel Lbl_Coins;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		ShowHide_GameOverMenu(false);
	}

	public void ShowHide_GameOverMenu(bool Show)
	{
		GetComponent<dfPanel>().IsEnabled = Show;
		GetComponent<dfPanel>().IsVisible = Show;

		if (Show)
		{
			Lbl_Score.Text = GameManager.Instance.RunScore.ToString();
			Lbl_Coins.Text = GameManager.Instance.RunCoins.ToString();
		}
	}

	public void OnClick_MainMenu()
	{
		GameManager.Instance.Reset_SO();
	}

	public void OnClick_Share()
	{
		TakeScreenShot.Instance.TakeHiResShot();
	}
}
