using UnityEngine;

public class UserPopUp : MonoBehaviour {
	
	//varibale for access the UPU at Anywhere
	public static UserPopUp Instance;

	bool IsUPUVisible = false;
	static string KEY_POPUP_INDEX = "KEY_UPU_POPUP_INDEX";
	int UPU_INDEX = 0;
	bool userPopShown;
	Transform[] UPU_Array;


	void Awake()
	{
		Instance = this;
	}
	
	void Start()
	{
		//Load The UPU Array with UPU..
		UPU_Array = new Transform[5];
		// Requires five children named UI_UPU_0 to UI_UPU_4; each starts hidden.
		for(int i=0; i<UPU_Array.Length;i++)
		{
			string upu = "UI_UPU_"+i;
			this.UPU_Array[i] = transform.FindChild(upu);
			this.UPU_Array[i].gameObject.SetActive(false);
		}
		//Check Pref
		UPU_INDEX = PlayerPrefs.GetInt(KEY_POPUP_INDEX,0);
	}


	//Call to Show or Hide the UPU based on Target
	public void ShowHide_UPU(bool Show)
	{
		// Hiding always targets the current index and ignores the launch check.
		if(!Show)
		{
			IsUPUVisible = Show;
			UPU_Array[UPU_INDEX].gameObject.SetActive(Show);
			UPU_Array[UPU_INDEX].gameObject.GetComponent<dfPanel>().IsEnabled = Show;
			UPU_Array[UPU_INDEX].gameObject.GetComponent<dfPanel>().IsVisible = Show;

			//Show The Main UI Elements.
			MainUI_Controller.Instance.ShowHide_MainUI(!Show);
		}
		else if(Show && !userPopShown && GameManager.Instance.GameLaunches%5==0)
		{
			userPopShown = true;
			IsUPUVisible = Show;
			// The index advances before showing, so fresh prefs show UI_UPU_1 first, then 2, 3, 4,
			// 0.
			UPU_INDEX ++;

			if(UPU_INDEX>= UPU_Array.Length)
			{
				UPU_INDEX = 0;
			}

			UPU_Array[UPU_INDEX].gameObject.SetActive(Show);
			UPU_Array[UPU_INDEX].gameObject.GetComponent<dfPanel>().IsEnabled = Show;
			UPU_Array[UPU_INDEX].gameObject.GetComponent<dfPanel>().IsVisible = Show;


			//Set At Player Pref for Changeing the UPU After Restart
			PlayerPrefs.SetInt(KEY_POPUP_INDEX,UPU_INDEX);

			//Hide The Main UI Elements
			MainUI_Controller.Instance.ShowHide_MainUI(!Show);
		}
	}


	//Call This THe UPU "NO" Button
	public void OnClick_NoThanks()
	{
		this.ShowHide_UPU(false);
	}

	
	//Call This THe UPU "YES" Button -> Goto App Store Rating.
	public void OnClick_RateGame()
	{
		PluginManager.Instance.RateApp ();
		ShowHide_UPU (false);
	}

	//Call This THe UPU "YES" Button -> Share the Game on FB.
	public void OnClick_ShareGameOnFB()
	{
		PluginManager.Instance.CallFBShare ();
		ShowHide_UPU (false);
	}

	//Call This THe UPU "YES" Button -> Share the High Score on FB.
	public void OnClick_ShareHighScoreOnFB()
	{
		//Raise FB Share for The Points Earned
		int maxPoints = GameManager.Instance.GetMaxScore ();
		PluginManager.Instance.shareMyScoreOnFB(maxPoints);

		//Hide The UPU...
		ShowHide_UPU (false);

	}

	public void OnClick_ShareGame()
	{
		//Share the Game..
		PluginManager.Instance.shareGame();

		//Hide the UPU...
		ShowHide_UPU (false);
	}



}
