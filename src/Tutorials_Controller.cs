using UnityEngine;

/// <summary>
/// Tutorial panel that Play opens for a new player; its continue button starts the run.
/// </summary>
public class Tutorials_Controller : MonoBehaviour
{
	public static Tutorials_Controller Instance;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		ShowHide_Tutorials(false);
	}

	public void ShowHide_Tutorials(bool Show)
	{
		GetComponent<dfPanel>().IsEnabled = Show;
		GetComponent<dfPanel>().IsVisible = Show;
	}

	/// <summary>
	/// Hides the tutorial, counts it as shown, and starts the run the way Play does.
	/// </summary>
	public void OnClick_Continue()
	{
		ShowHide_Tutorials(false);
		GameManager.Instance.SetTutorialsShownCount(GameManager.Instance.TutorialsShownCount() + 1);

		CinematicManager.Instance.InitiateCinematic();
		PluginManager.Instance.showBottomBannerAd();
		Mgr_DailyMissions.Instance.CheckIsTodaysMissionOn();
	}
}
