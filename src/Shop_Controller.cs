/*
 * Runs the shop panel, where coins buy power-up levels, keys and mission skips. Opening the panel
 * reloads mission sets and calls TotalUpdate, which reads saved levels and balances, derives each
 * price, sets the mission rows, and then pushes levels to the bead displays and button states.
 * Each buy handler compares the cached TotalCoin with a cached price, saves the new level or key
 * count and the reduced balance, and reruns TotalUpdate so prices and displays match the new
 * state. Coins and keys are stored through GameManager, power-up levels in PlayerPrefs.
 */
using UnityEngine;


public class Shop_Controller : MonoBehaviour {


	public static Shop_Controller Instance;
	public bool IsShopVisible;
	

	/// <summary>
	/// Power-up levels read from PlayerPrefs, with 0 when never saved.
	/// </summary>
	private int PUL_Magnet;
	private int PUL_DoubleX;
	private int PUL_Shield;
	private int PUL_Turbo;


	public int TotalKey;
	public int TotalCoin;

	/// <summary>
	/// Prices for the next purchase of each item, recomputed on every TotalUpdate.
	/// </summary>
	public int NUC_AidKit;
	public int NUC_Magnet;
	public int NUC_DoubleX;
	public int NUC_Shield;
	public int NUC_Turbo;

	public int NUC_SkipMission1;
	public int NUC_SkipMission2;
	public int NUC_SkipMission3;

	public dfLabel DF_SKIP_MISSION_LABEL_1;
	public dfLabel DF_SKIP_MISSION_LABEL_2;
	public dfLabel DF_SKIP_MISSION_LABEL_3;

	public GameObject Mission_Parent_1;
	public GameObject Mission_Parent_2;
	public GameObject Mission_Parent_3;

	public GameObject Mission_Completed_1;
	public GameObject Mission_Completed_2;
	public GameObject Mission_Completed_3;
	
	public dfButton button_Get_FreeCoins;
	

	
	void Awake()
	{
		Instance = this;

	}
	
	// Use this for initialization
	void Start () {
		ShowHide_ShopMenu (false);
	}
	
	/// <summary>
	/// Reading must come before the GUI step, which uses the levels just loaded.
	/// </summary>
	private void TotalUpdate()
	{
		UpdateValueFromFile ();
		UpdateValueToGUI ();
	}

	private void UpdateValueFromFile () {
		
		PUL_Magnet = PlayerPrefs.GetInt("PU_MagnetLevel",0);
		PUL_DoubleX = PlayerPrefs.GetInt("PU_DoubleXLevel",0);
		PUL_Shield = PlayerPrefs.GetInt("PU_ShieldLevel",0);
		PUL_Turbo = PlayerPrefs.GetInt("PU_TurboLevel",0);
		
		
		TotalCoin = GetCoinCount();
		TotalKey = GetKeyCount();
		
		
		// Key price depends on keys held, so 0 keys cost 250 coins and holding 2 keys makes the
		// next one 1000.
		NUC_AidKit = GetNextKeyRequiredCoin (TotalKey);
		
		NUC_Magnet = GetNexLevelRequiredCoin (PUL_Magnet);
		
		NUC_DoubleX = GetNexLevelRequiredCoin (PUL_DoubleX);
		NUC_Shield = GetNexLevelRequiredCoin (PUL_Shield);
		NUC_Turbo = GetNexLevelRequiredCoin (PUL_Turbo);		
		
		
		// All three mission rows are reset to their open state first, then each completed mission
		// swaps its row for the completed marker.
		Mission_Parent_1.SetActive (true);
		Mission_Parent_2.SetActive (true);
		Mission_Parent_3.SetActive (true);
		
		Mission_Completed_1.SetActive (false);
		Mission_Completed_2.SetActive (false);
		Mission_Completed_3.SetActive (false);
		
		if(Mgr_Missions.Instance.GetMissionStatus (0))
		{
			Mission_Parent_1.SetActive (false);
			Mission_Completed_1.SetActive (true);
		}
		if(Mgr_Missions.Instance.GetMissionStatus (1))
		{
			Mission_Parent_2.SetActive (false);
			Mission_Completed_2.SetActive (true);
		}
		if(Mgr_Missions.Instance.GetMissionStatus (2))
		{
			Mission_Parent_3.SetActive (false);
			Mission_Completed_3.SetActive (true);
		}
		
		
		
		NUC_SkipMission1 = Mgr_Missions.Instance.NextMissionSkipCoinCount (0);
		NUC_SkipMission2 = Mgr_Missions.Instance.NextMissionSkipCoinCount (1);
		NUC_SkipMission3 = Mgr_Missions.Instance.NextMissionSkipCoinCount (2);
		
		DF_SKIP_MISSION_LABEL_1.Text = Mgr_Missions.Instance.GetMissionName (0);
		DF_SKIP_MISSION_LABEL_2.Text = Mgr_Missions.Instance.GetMissionName (1);
		DF_SKIP_MISSION_LABEL_3.Text = Mgr_Missions.Instance.GetMissionName (2);
		
		
	}
	
	private void UpdateValueToGUI()
	{
		GameObject.Find ("PL_DoubleX").GetComponent<PowerUpLevel_Controller> ().SetPowerUpLevel (PUL_DoubleX);
		GameObject.Find ("PL_Magnet").GetComponent<PowerUpLevel_Controller> ().SetPowerUpLevel (PUL_Magnet);
		GameObject.Find ("PL_Shield").GetComponent<PowerUpLevel_Controller> ().SetPowerUpLevel (PUL_Shield);
		GameObject.Find ("PL_Turbo").GetComponent<PowerUpLevel_Controller> ().SetPowerUpLevel (PUL_Turbo);
		
		// At level 5 or more the buy button reads Full and is disabled, and the price label is
		// hidden.
		if (PUL_Magnet >= 5) {
			GameObject.Find("Btn_Buy_Magnet").GetComponent<dfButton>().Text = "Full";
			
			GameObject.Find("Btn_Buy_Magnet").GetComponent<dfButton>().IsEnabled = false;
			GameObject.Find("Lbl_Coin_Magnet").GetComponent<dfLabel>().IsEnabled = false;
			GameObject.Find("Lbl_Coin_Magnet").GetComponent<dfLabel>().IsVisible = false;
			
		}
		if (PUL_DoubleX >= 5) {
			GameObject.Find("Btn_Buy_DoubleX").GetComponent<dfButton>().Text = "Full";
			
			GameObject.Find("Btn_Buy_DoubleX").GetComponent<dfButton>().IsEnabled = false;
			GameObject.Find("Lbl_Coin_DoubleX").GetComponent<dfLabel>().IsEnabled = false;
			GameObject.Find("Lbl_Coin_DoubleX").GetComponent<dfLabel>().IsVisible = false;
			
		}
		if (PUL_Shield >= 5) {
			GameObject.Find("Btn_Buy_Shield").GetComponent<dfButton>().Text = "Full";
			
			GameObject.Find("Btn_Buy_Shield").GetComponent<dfButton>().IsEnabled = false;
			GameObject.Find("Lbl_Coin_Shield").GetComponent<dfLabel>().IsEnabled = false;
			GameObject.Find("Lbl_Coin_Shield").GetComponent<dfLabel>().IsVisible = false;
			
		}
		if (PUL_Turbo >= 5) {
			GameObject.Find("Btn_Buy_Turbo").GetComponent<dfButton>().Text = "Full";
			
			GameObject.Find("Btn_Buy_Turbo").GetComponent<dfButton>().IsEnabled = false;
			GameObject.Find("Lbl_Coin_Turbo").GetComponent<dfLabel>().IsEnabled = false;
			GameObject.Find("Lbl_Coin_Turbo").GetComponent<dfLabel>().IsVisible = false;
			
		}

		// free coins button
		if (button_Get_FreeCoins) {

			button_Get_FreeCoins.gameObject.SetActive(PluginManager.Instance.isVideoRewardReady() );
		}

	}
	public void ShowHide_ShopMenu(bool Show)
	{
		this.IsShopVisible = Show;
		GetComponent<dfPanel>().IsEnabled = Show;
		GetComponent<dfPanel>().IsVisible = Show;
		
		if(Show)
		{
			Mgr_Missions.Instance.ReloadMissionSets();
			TotalUpdate();
		}
	}
	
	/// <summary>
	/// Maps levels 0 to 5 to 500, 1500, 3000, 10000, 30000 and 60000 coins; any other level gives
	/// 0. For example a Shield at level 2 costs 3000 coins to reach level 3.
	/// </summary>
	int GetNexLevelRequiredCoin (int CurrenLevel) {
		
		int Count = 0;
		
		switch (CurrenLevel) {
		case 0:
			Count = 500;
			break;
		case 1:
			Count = 1500;
			break;
		case 2:
			Count = 3000;
			break;
		case 3:
			Count = 10000;
			break;
		case 4:
			Count = 30000;
			break;
		case 5:
			Count = 60000;
			break;
		}
		
		return Count;
	}

	int GetNextKeyRequiredCoin (int CurrentKeyCount) {
		
		int Count = 250;
		
		// Zero or negative counts cost 250; otherwise the price is 500 per key held, so 3 keys
		// give 1500.
		if (CurrentKeyCount <= 0) { Count = 250; } else { Count = CurrentKeyCount * 500; }

		
		return Count;
	}

	void showBuyCoins_PopUp()
	{
		Buy_Controller.Instance.ShowHide_Buy_Coins(true, true);
	}
	
	public void OpcacityChange(float value)
	{
		this.gameObject.GetComponent<dfPanel>().Opacity = value;

		// Only an exact opacity of 1 enables input; for example 0.99 or 0.5 keep the panel
		// disabled.
		if(value == 1)
		{
			this.gameObject.GetComponent<dfPanel>().IsEnabled = true;
		}
		else
		{
			this.gameObject.GetComponent<dfPanel>().IsEnabled = false;
		}
	}
	
	//buttonClick funtion
	public void OnClick_AidKitBuy()
	{
		// The balance must cover the price, so exactly 500 coins can buy a 500-coin item.
		if(TotalCoin >= NUC_AidKit)
		{
			// Key count is saved before the balance drops, then TotalUpdate raises the key price;
			// going from 1 to 2 keys moves the price from 500 to 1000.
			TotalKey++;
			SetKeyCount(TotalKey);

			TotalCoin -= NUC_AidKit;
			SetCoinCount(TotalCoin);

			TotalUpdate();
		}

		else
		{
			showBuyCoins_PopUp();
		}
	}
	
	//buttonClick funtion
	public void OnClick_MagnetBuy()
	{
		// The price was fixed by the last TotalUpdate, so the comparison uses the cached balance
		// and price rather than re-reading saved values.
		if(TotalCoin >= NUC_Magnet)
		{
			// The level is raised and saved before the coins are taken, and TotalUpdate then
			// computes the next price from the new level.
			PUL_Magnet++;
			
			PlayerPrefs.SetInt("PU_MagnetLevel", PUL_Magnet);
			
			TotalCoin -= NUC_Magnet;
			SetCoinCount(TotalCoin);

			TotalUpdate();
		}
		else
		{
			showBuyCoins_PopUp();
		}
	}
	
	//buttonClick funtion
	public void OnClick_DoubleXBuy()
	{
		if(TotalCoin >= NUC_DoubleX)
		{
			PUL_DoubleX++;
			
			PlayerPrefs.SetInt("PU_DoubleXLevel", PUL_DoubleX);
			
			TotalCoin -= NUC_DoubleX;
			SetCoinCount(TotalCoin);

			TotalUpdate();
		}
		else
		{
			showBuyCoins_PopUp();
		}
	}
	
	//buttonClick funtion
	public void OnClick_ShieldBuy()
	{
		if(TotalCoin >= NUC_Shield)
		{
			PUL_Shield++;
			
			PlayerPrefs.SetInt("PU_ShieldLevel", PUL_Shield);
			
			TotalCoin -= NUC_Shield;
			SetCoinCount(TotalCoin);

			TotalUpdate();
		}
		else
		{
			showBuyCoins_PopUp();
		}
	}
	
	//buttonClick funtion
	public void OnClick_TurboBuy()
	{
		if(TotalCoin >= NUC_Turbo)
		{
			PUL_Turbo++;
			PlayerPrefs.SetInt("PU_TurboLevel", PUL_Turbo);
			
			TotalCoin -= NUC_Turbo;
			SetCoinCount(TotalCoin);
			TotalUpdate();
		}
		else
		{
			showBuyCoins_PopUp();
		}
	}
	
	//buttonClick function
	public void OnClick_SkipMission_1()
	{
		if(TotalCoin >= NUC_SkipMission1)
		{
			 // The skip is applied before paying, and reloading mission sets before TotalUpdate
			 // lets the new mission's name and skip price show.
			 Mgr_Missions.Instance.SkipCurrentMission (0);

			 TotalCoin -= NUC_SkipMission1;
			 SetCoinCount(TotalCoin);

			 Mgr_Missions.Instance.ReloadMissionSets();
			 TotalUpdate();
		}
		else
		{
			showBuyCoins_PopUp();
		}
	}
	
	//buttonClick function..
	public void OnClick_SkipMission_2()
	{
		
		if(TotalCoin >= NUC_SkipMission2)
		{

			Mgr_Missions.Instance.SkipCurrentMission (1);

			TotalCoin -= NUC_SkipMission2;
			SetCoinCount(TotalCoin);

			Mgr_Missions.Instance.ReloadMissionSets();
			TotalUpdate();
		}
		else
		{
			showBuyCoins_PopUp();
		}
	}
	
	//buttonClick function
	public void OnClick_SkipMission_3()
	{
		if(TotalCoin >= NUC_SkipMission3)
		{

			Mgr_Missions.Instance.SkipCurrentMission (2);

			TotalCoin -= NUC_SkipMission3;
			SetCoinCount(TotalCoin);

			Mgr_Missions.Instance.ReloadMissionSets();
			TotalUpdate();
		}
		else
		{
			showBuyCoins_PopUp();
		}
	}

	public void OnClick_BackButton()
	{
		ShowHide_ShopMenu (false);
		// Closing the shop also closes any mission pop-up before the camera moves back to centre.
		Mgr_Missions.Instance.DisableMissionPopUp ();
		MMCamera_Controller.Instance.MoveToPoint (MMCamera_Controller.TargetCamPoint.TowardsCentre);
	} 

	public void OnClick_FreeCoins()
	{
		PluginManager.Instance.ShowRewardVideoFreeCoins ();
	}






	public void onClick_BuyCoins(){

		Buy_Controller.Instance.ShowHide_Buy_Coins (true, false);

	}

	/// <summary>
	/// Adds to the cached balance and saves it, without refreshing the shop display.
	/// </summary>
	public void AddVideoRewardCoins(int reward)
	{
		TotalCoin+=reward;
		SetCoinCount (TotalCoin);
	}



	public void add_purchased_coins(int purchasedCoins){
		
		TotalCoin += purchasedCoins;
		SetCoinCount (TotalCoin);
		
	}



	/// <summary>
	/// Balances come from GameManager each time, while TotalCoin holds the copy used by buy checks.
	/// </summary>
	public int GetCoinCount ()
	{
		return GameManager.Instance.GetTotalCoins ();
	}
	
	public int GetKeyCount ()
	{
		return GameManager.Instance.GetTotalKeys (); 
	}
	
	private void SetCoinCount (int Count)
	{
		GameManager.Instance.SetCoinCount (Count); 
	}
	
	private void SetKeyCount (int Count)
	{
		GameManager.Instance.SetKeyCount (Count); 
	}
	
	
}
