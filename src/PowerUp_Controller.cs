/*
 * Spawns one randomly chosen power-up above this object, pulses a leaf-quad effect around it, and
 * applies the power-up when the player touches it. Start loads the five prefabs and finds the
 * leaves. InstantaitePowerUp then rolls a type through GetPreferredPowerUp and parents a copy
 * here. Each later OnEnable destroys the old copy and rolls again, so a reused object gets a fresh
 * pickup. Once a pickup sets Picked, Update stops the pulse, flies the leaves upward and then
 * disables the whole object.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Item Scripts/PowerUp Controller")]
public class PowerUp_Controller : MonoBehaviour
{
	public enum PowerType
	{
		Magnet = 0,
		DoubleX,
		Shield,
		Turbo,
		HealthKit,
		/// <summary>
		/// Result of a roll that spawns nothing; InstantaitePowerUp's default branch then hides the
		/// leaves and returns null.
		/// </summary>
		Null
	}

	private PowerType powerType;

	private Transform Magnet_Prefab;
	private Transform DoubleX_Prefab;
	private Transform Shield_Prefab;
	private Transform Turbo_Prefab;
	private Transform HealthKit_Prefab;

	private Transform PowerUp;
	
	public Transform CombineFXQuad;
	private Transform StaticLeaf;
	private Transform[] QuadLeafs;

	private float GrowShrinkRate = 1f;
	private float MinScale = 0.75f;
	private float MaxScale = 1.15f;

	private bool Picked = false;
	/// <summary>
	/// Set when the object switches itself off after the leaf fly-off, so Update calls
	/// SetActive(false) only once per spawn; OnEnable clears it.
	/// </summary>
	private bool DeactivateOverThrow = false;

	// Use this for initialization
	void Start ()
	{	
		Magnet_Prefab = Resources.Load("InGame/Models/Items/Magnet", typeof(Transform)) as Transform;	
		DoubleX_Prefab = Resources.Load("InGame/Models/Items/DoubleX", typeof(Transform)) as Transform;	
		Shield_Prefab = Resources.Load("InGame/Models/Items/Shield", typeof(Transform)) as Transform;	
		Turbo_Prefab = Resources.Load("InGame/Models/Items/Turbo", typeof(Transform)) as Transform;	
		HealthKit_Prefab = Resources.Load("InGame/Models/Items/FirstAid", typeof (Transform)) as Transform;
		
		GetAllLeafQuads();
		
		PowerUp = InstantaitePowerUp();
	}

	void GetAllLeafQuads()
	{		
		// Expects children named Leaf_0 to Leaf_7 plus Leaf_Static under CombineFXQuad.
		QuadLeafs = new Transform[8];

		for(int x=0; x < QuadLeafs.Length; x++)
		{
			QuadLeafs[x] = CombineFXQuad.FindChild("Leaf_" + x).transform;
		}

		StaticLeaf = CombineFXQuad.FindChild("Leaf_Static").transform;
	}
	
	PowerType GetPreferredPowerUp()
	{
		// The int overload returns 0 to 19, so each value is a 1-in-20 chance. Magnet, DoubleX,
		// Shield and Turbo each get 2 fixed values (10% each). Values 10 to 13 (20%) go to a
		// mission-needed power-up, 16 to 19 (20%) give a health kit, and 4, 5, 14 and 15 spawn
		// nothing.
		int RandomNum = Random.Range(0, 20);
		PowerType Type = PowerType.Null;
		
		switch(RandomNum)
		{
			case 0:
			case 6:
				Type = PowerType.Magnet;
				break;
			case 1:
			case 7:
				Type = PowerType.DoubleX;
				break;
			case 2:
			case 8:
				Type = PowerType.Shield;
				break;
			case 3:
			case 9:
				Type = PowerType.Turbo;
				break;
				
			case 10:
			case 11:
			case 12:
			case 13:
				// Checked in this order, so when a mission needs both magnet and shield the magnet
				// wins; if no mission needs any of them, nothing spawns.
				if(Mgr_Missions.Instance.isMagnetPowerUpNeededForCurrentMission())
				{
					Type = PowerType.Magnet;
				}
				else if(Mgr_Missions.Instance.isShieldPowerUpNeededForCurrentMission())
				{
					Type = PowerType.Shield;
				}
				else if(Mgr_Missions.Instance.isTurboPowerUpNeededForCurrentMission())
				{
					Type = PowerType.Turbo;
				}
				else
				{
					Type = PowerType.Null;
				}
				break;
				
			case 16:
			case 17:
			case 18:
			case 19:
				
				int totalKeys = GameManager.Instance.GetTotalKeys();
				
				// With two or more keys the roll stays Null, the value Type started with.
				if(totalKeys < 2)
				{
					Type = PowerType.HealthKit;
				}
				break;
				
			default:
				Type = PowerType.Null;
				break;
		}		
		return Type;
	}


	Transform InstantaitePowerUp()
	{
		powerType = GetPreferredPowerUp();
		
		Transform TempTransform = null;
		
		
		Vector3 OriginalPosition = transform.position;

		switch(powerType)
		{	
			case PowerType.DoubleX:
				// Each model sits 1 unit above this object; OriginalPosition is a struct copy, so
				// the controller itself does not move.
				OriginalPosition.y += 1f;
				// A prefab that failed to load leaves TempTransform null, which is handled like a
				// Null roll.
				if(DoubleX_Prefab)
				{
					TempTransform = Instantiate(DoubleX_Prefab, OriginalPosition, Quaternion.identity) as Transform;
				}
				break;

			case PowerType.Shield:
				OriginalPosition.y += 1f;
				if(Shield_Prefab)
				{
					TempTransform = Instantiate(Shield_Prefab, OriginalPosition, Quaternion.identity) as Transform;
				}
				break;
			
			case PowerType.Magnet:
				OriginalPosition.y += 1f;
				if(Magnet_Prefab)
				{
					TempTransform = Instantiate(Magnet_Prefab, OriginalPosition, Quaternion.identity) as Transform;
				}
				break;

			case PowerType.Turbo:
				OriginalPosition.y += 1f;
				if(Turbo_Prefab)
				{
					TempTransform = Instantiate(Turbo_Prefab, OriginalPosition, Quaternion.identity) as Transform;
				}
				break;
				
			case PowerType.HealthKit:
				OriginalPosition.y += 1f;
				if(HealthKit_Prefab)
				{
					TempTransform = Instantiate(HealthKit_Prefab, OriginalPosition, Quaternion.identity) as Transform;
				}
				break;

			default:
				TempTransform = null;
				break;
		}

		if(TempTransform)
		{
			TempTransform.parent = transform;
			// Strips Unity's "(Clone)" suffix so the instance carries the prefab's name.
			TempTransform.name = TempTransform.name.Replace("(Clone)", string.Empty).Trim();
			
			if(StaticLeaf)
			{
				// A pickup turned the static leaf off; a new spawn turns it back on.
				StaticLeaf.gameObject.SetActive(true);
				StaticLeaf.renderer.enabled = true;
			}
			
			if(QuadLeafs != null)
			{
				for(int x=0; x < QuadLeafs.Length; x++)
				{
					if(QuadLeafs[x] != null)
					{
						QuadLeafs[x].renderer.enabled = true;
					}
				}
			}
		}
		else
		{
			// With nothing to collect the leaf effect is hidden, and since PowerUp becomes null,
			// Update and OnTriggerEnter do nothing for this spawn.
			if(StaticLeaf)
			{
				StaticLeaf.renderer.enabled = false;
			}
			
			if(QuadLeafs != null)
			{
				for(int x=0; x < QuadLeafs.Length; x++)
				{
					if(QuadLeafs[x] != null)
					{
						QuadLeafs[x].renderer.enabled = false;
					}
				}
			}
		}

		return TempTransform;
	}	
	
	void OnTriggerEnter(Collider Target)
	{
		if(!GameManager.Instance.IsPlayerRunning)
			return;

		if(Target.gameObject.tag == "Player" && PowerUp != null)
		{
            if (powerType == PowerType.Magnet)
            {
                PowerUp_Manager.Instance.Pickup_Magnet();
                Mgr_Missions.Instance.UpdateMagnetCount();
            }
            else if (powerType == PowerType.DoubleX)
            {
                PowerUp_Manager.Instance.Pickup_DoubleX();
                Mgr_Missions.Instance.Update2XCount();
            }
            else if (powerType == PowerType.Shield)
            {
                PowerUp_Manager.Instance.Pickup_Shield();
                Mgr_Missions.Instance.UpdateShieldCount();
            }
            else if (powerType == PowerType.Turbo)
            {
                PowerUp_Manager.Instance.Pickup_Turbo();
                Mgr_Missions.Instance.UpdateTurboCount();
            }
            else if (powerType == PowerType.HealthKit)
            {
                Mgr_DailyMissions.Instance.AddHealthKit();
            }
            else
            {
            }

            // Every pickup type, the health kit included, also counts toward the general power-up
            // total.
            Mgr_Missions.Instance.UpdatePowerUpCount();
			SoundManager.Instance.Play_PowerUpSound();
			// Hiding the model stops its spin in Update, and Picked switches Update from the pulse
			// to the leaf fly-off.
			PowerUp.gameObject.SetActive(false);
			StaticLeaf.gameObject.SetActive(false);
			Picked = true;
		}
	}

	// Update is called once per frame
	void Update ()
	{				
		if(PowerUp != null)
		{
			// While the effect pulses and nothing is picked, the leaves stay put. Otherwise they
			// rise at 20 units per second in world space until leaf 0 reaches a local height of
			// 2.5, and then the object switches itself off.
			if(CombineFXQuad.gameObject.activeSelf && !Picked)
			{
				GrowShrinkCombineFXQuad();
			}
			else if(QuadLeafs[0].transform.localPosition.y < 2.5f)
			{
				for(int x=0; x < QuadLeafs.Length; x++)
				{
					QuadLeafs[x].Translate(Vector3.up * Time.deltaTime * 20f, Space.World);
				}
			}
			else if(!DeactivateOverThrow)
			{
				gameObject.SetActive(false);
				DeactivateOverThrow = true;
			}
			

			if(PowerUp.gameObject.activeSelf)
			{
				PowerUp.transform.Rotate(Vector3.up * Time.deltaTime * 100f);
			}
		}
	}

	void OnEnable()
	{
		// Unity calls OnEnable before Start on first enable, so the prefabs are not loaded yet,
		// QuadLeafs is null and this roll yields no object; Start then spawns the first one.
		if(PowerUp)
		{
			Destroy(PowerUp.gameObject);
		}
		

		if(QuadLeafs != null)
		{
			for(int x=0; x < QuadLeafs.Length; x++)
			{
				QuadLeafs[x].localPosition = new Vector3(0f, 0f, 0f);
			}
		}

		PowerUp = InstantaitePowerUp();
		DeactivateOverThrow = false;
		Picked = false;
	}


	void GrowShrinkCombineFXQuad()
	{
		// Flips the sign of the rate at each bound, so the scale swings between about 0.75 and
		// 1.15 at 1 unit per second, about 0.4 s per sweep; overshoot past a bound is at most one
		// frame's step.
		if(CombineFXQuad.localScale.x < MinScale)
		{
			GrowShrinkRate = Mathf.Abs(GrowShrinkRate);
		}
		else if(CombineFXQuad.localScale.x > MaxScale)
		{
			GrowShrinkRate = -1f * Mathf.Abs(GrowShrinkRate);
		}
		else
		{
		}
			
		CombineFXQuad.transform.localScale += Vector3.one * GrowShrinkRate * Time.deltaTime;
		CombineFXQuad.transform.Rotate(Vector3.forward * Time.deltaTime * 100f);
	}
}
