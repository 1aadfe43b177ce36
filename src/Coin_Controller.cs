/*
 * Animates a pooled coin and handles its pickup. It spins while its child mesh is active, and
 * drifts toward the player once a magnet power-up is on and the player has come within range. On
 * touching the player it bumps the coin count, plays a sound and hides itself. Disabling returns
 * the coin to the local position saved when it was enabled.
 */
using UnityEngine;

/// <summary>
/// Coin controller. Checks if the coin is collected & updates the coin count.
/// </summary>
[AddComponentMenu("Scripts/Item Scripts/Coin Controller")]
public class Coin_Controller : MonoBehaviour {

	public bool IsArchCoin;
	private float TimeOffset;
	private Transform CoinObject;

	private Transform Player;
	private Vector3 StarPosition;
	private bool AffectedByMagnet;
	private float MagnetDistance = 5f;
	
	void Start () {
		if(transform.gameObject.tag != "Coin")
		{
			transform.gameObject.tag = "Coin";
		}

		StarPosition = transform.localPosition;
		Player = Player_Controller.Instance.transform;
		CoinObject = transform.FindChild("Obj_Coin");
		CoinObject.gameObject.isStatic = true;
	}

	void Update()
	{

		if(CoinObject.gameObject.activeSelf)
		{
			//Rotate The Coin to Animate.
			CoinObject.transform.Rotate(Vector3.up * TimeOffset* Time.deltaTime * 10);
		
		
			if(PowerUp_Manager.Instance.MagnetActive)
			{
				CheckForMagnet();
			}	
		
		}
	}
	
	void OnEnable()
	{
		// Saved here so ResetCoin can undo any magnet movement before the coin is reused.
		StarPosition = transform.localPosition;
		TimeOffset = Random.Range(10,20);
		AffectedByMagnet = false;
	}
	
	void OnDisable()
	{
		ResetCoin();
	}

	void OnTriggerEnter(Collider Target)
	{
		//Check Player Coliiss
		if(Target.gameObject.tag == "Player")
		{
			GameManager.Instance.UpdateCoinCount();
			SoundManager.Instance.Play_CoinSound(IsArchCoin);
			Player_Controller.Instance.ShowCoinHit();
			ResetCoin();
		}
	}
	
	void ResetCoin()
	{
		this.gameObject.SetActive(false);
		transform.localPosition = StarPosition;
	}
	
	void CheckForMagnet()
	{
		if(!AffectedByMagnet)
		{
			if(Mathf.Abs(Vector3.Distance(transform.position, Player.transform.position)) < MagnetDistance)
			{
				// Latched: once the player is within 5 units, the coin keeps following the player
				// until it is disabled, even if the player moves away.
				AffectedByMagnet = true;
			}
		}else if (GameManager.Instance.IsPlayerRunning) {
			
			Vector3 CurrDistance = Player.transform.position - transform.position;
			Vector3 MoveAmount= CurrDistance.normalized * GameAttributes.Instance.MoveSpeed *2 * Time.deltaTime;
			transform.Translate(MoveAmount);
		}	
		
	}
}
