using UnityEngine;

/// <summary>
/// The runner. Runs forward along z while the game runs, takes the swipes Input_Manager
/// broadcasts (lane changes, jump, roll) and the hits on trains and barriers.
/// </summary>
public class Player_Controller : MonoBehaviour
{
	public static Player_Controller Instance;

	public enum LanePosition
	{
		Lane_1, Lane_2, Lane_3, Lane_4
	}

	public LanePosition CurrentLane = LanePosition.Lane_2;

	public GameObject CoinHitEffect;

	public float LaneWidth = 2.5f;
	public float LaneChangeSpeed = 20f;
	public float JumpHeight = 3f;
	public float JumpDuration = 0.8f;
	public float RollDuration = 0.6f;

	private float JumpTime;
	private float RollTime;

	private Vector3 StartPosition;
	private LanePosition StartLane;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		StartPosition = transform.position;
		StartLane = CurrentLane;
	}

	void Update()
	{
		if (!GameManager.Instance.IsPlayerRunning)
		{
			return;
		}

		Vector3 Pos = transform.position;
		Pos.z += GameAttributes.Instance.MoveSpeed * Time.deltaTime;
		// Lanes sit LaneWidth apart around x = 0, so a mirrored section keeps its lanes.
		Pos.x = Mathf.MoveTowards(Pos.x, ((int)CurrentLane - 1.5f) * LaneWidth, LaneChangeSpeed * Time.deltaTime);

		// The jump is an arc over JumpDuration seconds; a roll halves the runner's height.
		JumpTime = Mathf.Max(0, JumpTime - Time.deltaTime);
		Pos.y = StartPosition.y + JumpHeight * Mathf.Sin(Mathf.PI * JumpTime / JumpDuration);
		RollTime = Mathf.Max(0, RollTime - Time.deltaTime);
		transform.localScale = new Vector3(1, RollTime > 0 ? 0.5f : 1, 1);

		transform.position = Pos;
	}

	void OnSwipeLeft()
	{
		if (GameManager.Instance.IsPlayerRunning && CurrentLane > LanePosition.Lane_1)
		{
			CurrentLane--;
		}
	}

	void OnSwipeRight()
	{
		if (GameManager.Instance.IsPlayerRunning && CurrentLane < LanePosition.Lane_4)
		{
			CurrentLane++;
		}
	}

	void OnSwipeUp()
	{
		// A jump starts only from the ground.
		if (!GameManager.Instance.IsPlayerRunning || JumpTime > 0)
		{
			return;
		}
		JumpTime = JumpDuration;
		RollTime = 0;
		SoundManager.Instance.Play_JumpSound();
		Mgr_Missions.Instance.UpdateJumpCount();
	}

	void OnSwipeDown()
	{
		if (!GameManager.Instance.IsPlayerRunning)
		{
			return;
		}
		// Rolling brings a jumping runner straight down.
		JumpTime = 0;
		RollTime = RollDuration;
		SoundManager.Instance.Play_DodgeSound();
		Mgr_Missions.Instance.UpdateRollCount();
	}

	public void ShowCoinHit()
	{
		CoinHitEffect.SetActive(true);
		Invoke("HideCoinHit", 0.25f);
	}

	void HideCoinHit()
	{
		CoinHitEffect.SetActive(false);
	}

	void OnTriggerEnter(Collider Target)
	{
		if (!GameManager.Instance.IsPlayerRunning)
		{
			return;
		}

		// A locomotive's trigger sets its train moving.
		foreach (DynamicLocomotive_Controller Loco in FindObjectsOfType(typeof(DynamicLocomotive_Controller)))
		{
			if (Loco.m_Trigger == Target.transform)
			{
				Loco.LocomotiveActivated = true;
				return;
			}
		}

		bool Barrier = Utils.FindParentByTag(Target.transform, "Barricade_Parent");
		if (Utils.FindParentByTag(Target.transform, "Loco_Parent") || Barrier)
		{
			// A roll takes the runner under a barrier that stands clear of the ground.
			if (Barrier && RollTime > 0 && Target.bounds.min.y > transform.position.y)
			{
				Mgr_Missions.Instance.UpdateBarrierRollCount();
			}
			// Under a shield a hit is only a stumble and the run goes on.
			else if (PowerUp_Manager.Instance.ShieldActive)
			{
				SoundManager.Instance.Play_StumbleSound();
				Mgr_Missions.Instance.UpdateStumbleCount();
			}
			else
			{
				SoundManager.Instance.Play_HitDeathSound();
				GameManager.Instance.GameOver();
			}
		}
	}

	/// <summary>
	/// Puts the runner back at its start for the next run.
	/// </summary>
	public void Reset_SO()
	{
		JumpTime = 0;
		RollTime = 0;
		CurrentLane = StartLane;
		transform.localScale = Vector3.one;
		transform.position = StartPosition;
	}
}
