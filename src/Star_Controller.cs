/*
 * Drives a collectible star that exists only while a daily mission is on. Each OnEnable picks a
 * random spin speed and deactivates the star when no daily mission runs. Touching the player
 * counts the star and plays the coin sound, then ResetCoin disables it and restores the position
 * saved on enable; OnDisable does the same for any other deactivation. Update spins the star and
 * runs the same pulsing leaf effect and fly-off as the power-up.
 */
using UnityEngine;

public class Star_Controller : MonoBehaviour
{
	
	public bool IsArchCoin = false;
	
	private float TimeOffset;
	
	private Transform StarObject;
	
	private Transform Player;

	private Vector3 StarPosition;
	
	public Transform CombineFXQuad;
	private Transform StaticLeaf;
	private Transform[] QuadLeafs;

	private float GrowShrinkRate = 1f;
	private float MinScale = 0.75f;
	private float MaxScale = 1.15f;

	private bool Picked = false;
	private bool DeactivateOverThrow = false;

	//for magnet power
	private bool AffectedByMagnet = false;
	private float MagnetDistance = 5f;

	// Use this for initialization
	void Start ()
	{
		StarPosition = transform.localPosition;
		
		Player = Player_Controller.Instance.transform;

		StarObject = transform.FindChild("Obj_Star").transform;
		StarObject.gameObject.isStatic = true;
		
		GetAllLeafQuads();
	}

	private void changeActiveOnDialyMissionStatus()
	{
		if(Mgr_DailyMissions.Instance.isDailyMissionOn())
		{
			transform.gameObject.SetActive(true);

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
			// Deactivating from inside OnEnable triggers OnDisable, so ResetCoin runs at once. On
			// the first enable QuadLeafs is still null because Start has not run, so the leaf
			// loops are skipped.
			transform.gameObject.SetActive(false);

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
	}
	
	void GetAllLeafQuads()
	{		
		QuadLeafs = new Transform[8];

		for(int x=0; x < QuadLeafs.Length; x++)
		{
			QuadLeafs[x] = CombineFXQuad.FindChild("Leaf_" + x).transform;
		}

		StaticLeaf = CombineFXQuad.FindChild("Leaf_Static").transform;
	}	

	void Update ()
	{		
		if(StarObject.gameObject.activeSelf)
		{			
   			StarObject.transform.Rotate(Vector3.up * TimeOffset * Time.deltaTime * 10, Space.Self);
		   		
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
			
		}
	}

	void GrowShrinkCombineFXQuad()
	{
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
	
	void OnEnable()
	{
		StarPosition = transform.localPosition;
		
		// The int overload gives 10 to 19, so Update turns the star at 100 to 190 degrees per
		// second.
		TimeOffset = Random.Range(10, 20); // Set speeds so all dont rotate in sync
		
		AffectedByMagnet = false; 
		
		changeActiveOnDialyMissionStatus();// make star object appear or disappear based on the mission

	}

	void OnDisable()
	{
		ResetCoin();
	}
	
	void OnTriggerEnter(Collider Target)
	{
		if(Target.gameObject.tag == "Player")
		{
			GameManager.Instance.UpdateStarCount();
			SoundManager.Instance.Play_CoinSound(IsArchCoin);
			ResetCoin();
		}
	}
		
	void ResetCoin()
	{
		gameObject.SetActive(false);
		// StarPosition is saved in OnEnable, so this undoes any movement since the last enable,
		// such as the magnet pull.
		transform.localPosition = StarPosition;
	}

	void CheckForMagnet()
	{
		// Latches: once the star comes within 5 units of the player it keeps homing until OnEnable
		// clears AffectedByMagnet.
		if(!AffectedByMagnet)
		{
			if(Mathf.Abs(Vector3.Distance(transform.position, Player.transform.position)) < MagnetDistance)
			{
				AffectedByMagnet = true;
			}
		}
		else
		{
			if(GameManager.Instance.IsPlayerRunning)
			{
				Vector3 RelativePos = Player.transform.position - transform.position;
				// Moves at twice the game's move speed, scaled by frame time, toward the player's
				// current position.
				Vector3 CurrentPos = (RelativePos.normalized * GameAttributes.Instance.MoveSpeed * 2f) * Time.deltaTime;
				transform.Translate(CurrentPos);
			}
		}
	}
}
