/*
 * Drives the main menu panel: on start it applies the saved sound setting, hides the remove-ads
 * button once ads are off, and a second later shows ads. Its click handlers either hand off to
 * PluginManager or hide this panel through ShowHide_MainUI, then move the camera or start play.
 * The static Instance is set in Awake, so other scripts can reach the menu once scene start-up has
 * run.
 */
using UnityEngine;

public class MainUI_Controller : MonoBehaviour {

	public Transform Icon_Sound;
	public static MainUI_Controller Instance;
	public GameObject Remove_Ads_Button;

	public bool IsMainMenu = true;


	void Awake()
	{
		Instance = this;

	}

	// Use this for initialization
	void Start () {

		CheckForSoundStatus ();

		if (GameManager.Instance.getAdsFree () > 0 && Remove_Ads_Button != null) {
			
			Remove_Ads_Button.SetActive (false);

		}

		Invoke ("showFullScreenAd", 1f);
	}

	void showFullScreenAd()
	{
		// Cancels every pending Invoke on this component, not only this one.
		CancelInvoke();
		// Full-screen ads are skipped on the first launch and shown once GameLaunches is 2 or
		// more, while the top banner shows in every case.
		if(GameManager.Instance.GameLaunches>1)
		{
			PluginManager.Instance.ShowFullScreenAd();	
		}
		PluginManager.Instance.ShowTopBannerAd();
	}

	void CheckForSoundStatus () {

		// GetInt returns 0 when the key was never saved, so sound starts on for a new install.
		if(PlayerPrefs.GetInt("SoundDisabled")==0)
		{
			Icon_Sound.GetComponent<dfSprite>().SpriteName = "Icon_SoundON";
           SoundManager.Instance.SoundDisabled = false;
            MusicManager.Instance.UpdateMusicManager(false);
		}
		else
		{
			Icon_Sound.GetComponent<dfSprite>().SpriteName = "Icon_SoundOFF";
			SoundManager.Instance.SoundDisabled = true;
            MusicManager.Instance.UpdateMusicManager(true);
		}


	}

	public void OnClick_SoundButton()
	{
		// Flips the saved flag and keeps the icon, sound and music managers in step with it,
		// setting the same pairs of values as CheckForSoundStatus.
		if(PlayerPrefs.GetInt("SoundDisabled")==0)
		{
			PlayerPrefs.SetInt("SoundDisabled", 1);
			Icon_Sound.GetComponent<dfSprite>().SpriteName = "Icon_SoundOFF";
			SoundManager.Instance.SoundDisabled = true;
            MusicManager.Instance.UpdateMusicManager(true);
        }
		else
		{
			PlayerPrefs.SetInt("SoundDisabled", 0);
			Icon_Sound.GetComponent<dfSprite>().SpriteName = "Icon_SoundON";
			SoundManager.Instance.SoundDisabled = false;
            MusicManager.Instance.UpdateMusicManager(false);
        }
	}

	public void OnClick_PlayButton()
	{
		// A count of 0, 1 or 2 sends the player to the tutorials; from 3 on, the cinematic starts
		// directly.
		if(GameManager.Instance.TutorialsShownCount()<=2)
		{
			ShowHide_MainUI(false);
			
			
			Tutorials_Controller.Instance.ShowHide_Tutorials(true);
		}
		else
		{
			
			ShowHide_MainUI(false);
			CinematicManager.Instance.InitiateCinematic();
              PluginManager.Instance.showBottomBannerAd();

			Mgr_DailyMissions.Instance.CheckIsTodaysMissionOn();

		}

	}
	//buttonClick function
	public void OnClick_ShopButton()
	{
		ShowHide_MainUI (false);
		
		MMCamera_Controller.Instance.MoveToPoint (MMCamera_Controller.TargetCamPoint.TowardsShop);
	}
	//leadeboard function
	public void OnClick_LeaderBoard()
	{
		PluginManager.Instance.OnClickLeaderBoard ();
	}
	//buttonClick function..
	public void OnClick_MissionButton()
	{
		ShowHide_MainUI (false);

        MMCamera_Controller.Instance.MoveToPoint(MMCamera_Controller.TargetCamPoint.TowardsMission);
	}
	//FacebookLike Button Click Function
	public void OnClick_FB_Like_Us()
	{
		PluginManager.Instance.openFacebookLikePage ();
	}
	//Rate Button Function
	public void OnClick_Rate_App()
	{
		PluginManager.Instance.RateApp ();
	}
	//shareButton Function
	public void OnClick_ShareButton()
	{
		PluginManager.Instance.shareGame ();
	}
	//ADS free Function
	public void OnClick_Remove_Ads()
	{
		// A positive ads-free value means the purchase is already made, so no store flow starts.
		if(GameManager.Instance.getAdsFree()>0)
		{
			Debug.Log("Game is Ads Free");
			return;
		}
		PluginManager.Instance.buy_ads_free ();

	}

	public void EnableorDisableMainUI(bool value){
		// Only a visible panel has its input switched; a hidden panel is left as it is.
		if (gameObject.GetComponent<dfPanel> ().IsVisible)
			gameObject.GetComponent<dfPanel> ().IsEnabled = value;
	}

	public void ShowHide_MainUI(bool Show)
	{
		gameObject.GetComponent<dfPanel>().IsEnabled = Show;
		gameObject.GetComponent<dfPanel>().IsVisible = Show;
		
		// Either way the pause and game-over menus are closed, and IsMainMenu follows the new
		// state.
		GameManager.Instance.ShowHide_PauseUI(false);
		GameOver_Controller.Instance.ShowHide_GameOverMenu(false);
		
		IsMainMenu = Show;
		
		if(Show)
		{
			PluginManager.Instance.ShowTopBannerAd();
		}
		
	}
    

}
