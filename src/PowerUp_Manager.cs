/*
 * Runs four timed power-ups on four progress-bar slots found as children of this object in Start.
 * A pickup sets its flag, takes a slot, and fills that bar to a duration set by the stored upgrade
 * level. Update drains each active bar by Time.deltaTime and frees the slot once it is empty.
 * Turbo also raises Time.timeScale and shows an effect until its bar runs out. Start must have run
 * before any pickup, because ProgressBars is built there.
 */
using UnityEngine;

public class PowerUp_Manager : MonoBehaviour {

	public static PowerUp_Manager Instance;
	
	
	//Local Variables	
	public bool MagnetActive;
	public bool DoubleXActive;
	public bool ShieldActive;
	public bool TurboActive;
	
	public GameObject turboEffect;

	/// <summary>
	/// Atlases the progress-bar icons are taken from: Main2D for magnet, double and shield, and
	/// NewAtlas for turbo.
	/// </summary>
	public dfAtlas Main2D;
	public dfAtlas NewAtlas;
	
	#region Progress Bar Variables
	//ProgressBar Variables
	public enum PowerUP_Type
	{
		PU_Magnet = 0,
		PU_DoubleX,
		PU_Shield,
		PU_Turbo
		
	}
	
	/// <summary>
	/// A struct, so the code always changes slots through ProgressBars[i].field; changing a copied
	/// element would leave the array unchanged.
	/// </summary>
	private struct ProgressBarData
	{
		public Transform PB_Transform;
		public bool Is_PB_Busy;
		public PowerUP_Type PB_OccupiedType;
	}
	
	
	/// <summary>
	/// Remembers which slot each power-up took, so its timer drains the same bar.
	/// </summary>
	private int MagnetPB_Index;
	private int DoubleXPB_Index;
	private int ShieldPB_Index;
	private int TurboPB_Index;
	
	private ProgressBarData[] ProgressBars;
	
	#endregion
	void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		CreateAndLoadProgressBars ();
	}
	
	#region Create And Load ProgressBars
	void CreateAndLoadProgressBars()
	{
		ProgressBars = new ProgressBarData[4];
		
		ProgressBars [0].PB_Transform = transform.FindChild ("ProgressBar_A");
		ProgressBars [1].PB_Transform = transform.FindChild ("ProgressBar_B");
		ProgressBars [2].PB_Transform = transform.FindChild ("ProgressBar_C");
		ProgressBars [3].PB_Transform = transform.FindChild ("ProgressBar_D");
	}
	#endregion
	
	
	
	#region Collectable PickUps
	
	public void Pickup_Magnet()
	{	
		MagnetActive = true;
		//Get a free ProgressBar;
		MagnetPB_Index = GetFreeOrOccupiedPB (PowerUP_Type.PU_Magnet);
		
		
		ActivateProgressbar (MagnetPB_Index, GetPowerUpMaxValue (PowerUP_Type.PU_Magnet), PowerUP_Type.PU_Magnet);
		
		ProgressBars [MagnetPB_Index].Is_PB_Busy = true;
		ProgressBars [MagnetPB_Index].PB_OccupiedType = PowerUP_Type.PU_Magnet;
	}

	public void Pickup_DoubleX()
	{
		DoubleXActive = true;
		//Get a free ProgressBar;
		DoubleXPB_Index = GetFreeOrOccupiedPB (PowerUP_Type.PU_DoubleX);
		
		
		ActivateProgressbar (DoubleXPB_Index, GetPowerUpMaxValue (PowerUP_Type.PU_DoubleX), PowerUP_Type.PU_DoubleX);
		
		ProgressBars [DoubleXPB_Index].Is_PB_Busy = true;
		ProgressBars [DoubleXPB_Index].PB_OccupiedType = PowerUP_Type.PU_DoubleX;
	}

	public void Pickup_Shield()
	{
		ShieldActive = true;
		//Get a free ProgressBar;
		ShieldPB_Index = GetFreeOrOccupiedPB (PowerUP_Type.PU_Shield);
		
		
		ActivateProgressbar (ShieldPB_Index, GetPowerUpMaxValue (PowerUP_Type.PU_Shield), PowerUP_Type.PU_Shield);
		
		ProgressBars [ShieldPB_Index].Is_PB_Busy = true;
		ProgressBars [ShieldPB_Index].PB_OccupiedType = PowerUP_Type.PU_Shield;
	}

	public void Pickup_Turbo()
	{
		TurboActive = true;
		//Get a free ProgressBar;
		TurboPB_Index = GetFreeOrOccupiedPB (PowerUP_Type.PU_Turbo);
		
		
		ActivateProgressbar (TurboPB_Index, GetPowerUpMaxValue (PowerUP_Type.PU_Turbo), PowerUP_Type.PU_Turbo);
		
		ProgressBars [TurboPB_Index].Is_PB_Busy = true;
		ProgressBars [TurboPB_Index].PB_OccupiedType = PowerUP_Type.PU_Turbo;
		if(turboEffect != null)
			turboEffect.SetActive(true);
		// Time.deltaTime is scaled too, so every bar drains 10% faster in real time while turbo
		// lasts. At level 0 the turbo's 10 units last about 9.1 real seconds.
		Time.timeScale = 1.1f;
	}

	//Update PowerUP Timer
	void Update()
	{
		if (MagnetActive) 
		{
			UpdateMagnetTimer ();
		}
		
		if (DoubleXActive) 
		{
			UpdateDoubleXTimer ();
		}
		
		if (ShieldActive) 
		{
			UpdateShieldTimer ();
		}
		
		if (TurboActive) 
		{
			UpdateTurboTimer ();
		}
	}

	void UpdateMagnetTimer()
	{
		// Counts down in seconds of game time. The first frame that finds the value at or below
		// zero hides the bar, frees the slot and ends the magnet effect.
		if (ProgressBars [MagnetPB_Index].PB_Transform.GetComponent<dfProgressBar> ().Value > 0.0f) 
		{
			ProgressBars [MagnetPB_Index].PB_Transform.GetComponent<dfProgressBar> ().Value -=Time.deltaTime;
		}
		else
		{
			
			ProgressBars [MagnetPB_Index].PB_Transform.GetComponent<dfProgressBar> ().IsEnabled= false;
			ProgressBars [MagnetPB_Index].PB_Transform.GetComponent<dfProgressBar> ().IsVisible= false;
			
			ProgressBars [MagnetPB_Index].Is_PB_Busy = false;
			
			MagnetActive = false;
		}
	}

	void UpdateDoubleXTimer()
	{
		if (ProgressBars [DoubleXPB_Index].PB_Transform.GetComponent<dfProgressBar> ().Value > 0.0f) 
		{
			ProgressBars [DoubleXPB_Index].PB_Transform.GetComponent<dfProgressBar> ().Value -=Time.deltaTime;
		}
		else
		{
			
			ProgressBars [DoubleXPB_Index].PB_Transform.GetComponent<dfProgressBar> ().IsEnabled= false;
			ProgressBars [DoubleXPB_Index].PB_Transform.GetComponent<dfProgressBar> ().IsVisible= false;
			
			ProgressBars [DoubleXPB_Index].Is_PB_Busy = false;
			
			DoubleXActive = false;
		}
	}

	void UpdateShieldTimer()
	{
		if (ProgressBars [ShieldPB_Index].PB_Transform.GetComponent<dfProgressBar> ().Value > 0.0f) 
		{
			ProgressBars [ShieldPB_Index].PB_Transform.GetComponent<dfProgressBar> ().Value -=Time.deltaTime;
		}
		else
		{
			
			ProgressBars [ShieldPB_Index].PB_Transform.GetComponent<dfProgressBar> ().IsEnabled= false;
			ProgressBars [ShieldPB_Index].PB_Transform.GetComponent<dfProgressBar> ().IsVisible= false;
			
			ProgressBars [ShieldPB_Index].Is_PB_Busy = false;
			
			ShieldActive = false;
		}
	}
	void UpdateTurboTimer()
	{
		
		if (ProgressBars [TurboPB_Index].PB_Transform.GetComponent<dfProgressBar> ().Value > 0.0f) 
		{
			ProgressBars [TurboPB_Index].PB_Transform.GetComponent<dfProgressBar> ().Value -=Time.deltaTime;
		}
		else
		{
			if(turboEffect != null)
				turboEffect.SetActive(false);
			
			// Restores normal speed before the slot is freed.
			Time.timeScale = 1;
			ProgressBars [TurboPB_Index].PB_Transform.GetComponent<dfProgressBar> ().IsEnabled= false;
			ProgressBars [TurboPB_Index].PB_Transform.GetComponent<dfProgressBar> ().IsVisible= false;
			
			ProgressBars [TurboPB_Index].Is_PB_Busy = false;
			
			TurboActive = false;
		}
	}
	
	
	void ActivateProgressbar(int PBIndex, float MaxValue, PowerUP_Type Type)
	{
		ProgressBars[PBIndex].PB_Transform.GetComponent<dfProgressBar>().IsEnabled = true;
		ProgressBars[PBIndex].PB_Transform.GetComponent<dfProgressBar>().IsVisible = true;
		
		// MaxValue and Value are both set to the full duration, so the bar starts full and the
		// Update timers count it down.
		ProgressBars[PBIndex].PB_Transform.GetComponent<dfProgressBar>().MaxValue = MaxValue;
		ProgressBars[PBIndex].PB_Transform.GetComponent<dfProgressBar>().Value = MaxValue;
		
		switch(Type)
		{
		case PowerUP_Type.PU_Magnet:
			ProgressBars[PBIndex].PB_Transform.FindChild("Icon").GetComponent<dfSprite>().Atlas = Main2D;
			ProgressBars[PBIndex].PB_Transform.FindChild("Icon").GetComponent<dfSprite>().SpriteName = "Icon_Magnet";
			break;
		case PowerUP_Type.PU_DoubleX:
			ProgressBars[PBIndex].PB_Transform.FindChild("Icon").GetComponent<dfSprite>().Atlas = Main2D;
			ProgressBars[PBIndex].PB_Transform.FindChild("Icon").GetComponent<dfSprite>().SpriteName = "Icon_Star";
			break;
		case PowerUP_Type.PU_Shield:
			ProgressBars[PBIndex].PB_Transform.FindChild("Icon").GetComponent<dfSprite>().Atlas = Main2D;
			ProgressBars[PBIndex].PB_Transform.FindChild("Icon").GetComponent<dfSprite>().SpriteName = "Icon_Shield";
			break;
		case PowerUP_Type.PU_Turbo:
			ProgressBars[PBIndex].PB_Transform.FindChild("Icon").GetComponent<dfSprite>().Atlas = NewAtlas;
			ProgressBars[PBIndex].PB_Transform.FindChild("Icon").GetComponent<dfSprite>().SpriteName = "Icon_Turbo";
			break;
		}
	}
	
	/// <summary>
	/// Prefers a slot that already shows this type, so a repeat pickup does not take a second slot.
	/// Otherwise it picks the first free slot. If neither test matches, it returns 0.
	/// </summary>
	int GetFreeOrOccupiedPB(PowerUP_Type Type)
	{
		int Index = 0;
		
		if (ProgressBars [0].Is_PB_Busy && ProgressBars [0].PB_OccupiedType == Type) 
		{
			//Progressbar 1 already shows this power-up
			Index = 0;
		}
		else if (ProgressBars [1].Is_PB_Busy && ProgressBars [1].PB_OccupiedType == Type) 
		{
			//Progressbar 2 already shows this power-up
			Index = 1;
		}
		else if (ProgressBars [2].Is_PB_Busy && ProgressBars [2].PB_OccupiedType == Type) 
		{
			//Progressbar 3 already shows this power-up
			Index = 2;
		}
		else if (ProgressBars [3].Is_PB_Busy && ProgressBars [3].PB_OccupiedType == Type) 
		{
			//Progressbar 4 already shows this power-up
			Index = 3;
		}
		else if (!ProgressBars [0].Is_PB_Busy) {
			//Progressbar 1 is free to use
			Index = 0;
		} else if (!ProgressBars [1].Is_PB_Busy) {
			//Progressbar 2 is free to use
			Index = 1;
		} else if (!ProgressBars [2].Is_PB_Busy) {
			//Progressbar 3 is free to use
			Index = 2;
		} else if (!ProgressBars [3].Is_PB_Busy) {
			//Progressbar 4 is free to use
			Index = 3;
		} 
		
		return Index;
		
	}
	
	int GetPowerUpMaxValue(PowerUP_Type Type)
	{
		int MaxInt = 10;
		
		int level = 0;
		switch (Type) {
		case PowerUP_Type.PU_Magnet:
			level = PlayerPrefs.GetInt( "PU_MagnetLevel", 0);
			break;
		case PowerUP_Type.PU_DoubleX:
			level = PlayerPrefs.GetInt( "PU_DoubleXLevel", 0 );
			break;
		case PowerUP_Type.PU_Shield:
			level = PlayerPrefs.GetInt("PU_ShieldLevel", 0);
			break;
		case PowerUP_Type.PU_Turbo:
			level = PlayerPrefs.GetInt("PU_TurboLevel", 0);
			break;
		}
		
		// The duration is 10 plus 2 per level, for levels 0 to 5; level 3 gives 16. A level
		// outside that range keeps 10.
		if (level == 0) {
			MaxInt = 10;
		} else if (level == 1) {
			MaxInt =  12;
		} else if (level == 2) {
			MaxInt = 14;
		} else if (level == 3) {
			MaxInt = 16;
		} else if (level == 4) {
			MaxInt = 18;
		} else if (level == 5) {
			MaxInt = 20;
		}
		
		return MaxInt;
	}
	
	/// <summary>
	/// Stops every power-up, hides and frees all four slots, and puts time back to normal speed.
	/// </summary>
	public void Reset_SO()
	{
		Time.timeScale = 1;
		MagnetActive = false;
		ShieldActive = false;
		DoubleXActive = false;
		TurboActive = false;
		
		for(int i = 0; i < ProgressBars.Length; i++)
		{
			ProgressBars [i].PB_Transform.GetComponent<dfProgressBar> ().IsEnabled= false;
			ProgressBars [i].PB_Transform.GetComponent<dfProgressBar> ().IsVisible= false;
			ProgressBars [i].Is_PB_Busy = false;
		}
		if(turboEffect != null)
			turboEffect.SetActive(false);
	}
	
	#endregion
}
