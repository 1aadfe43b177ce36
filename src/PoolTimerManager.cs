using UnityEngine;

/// <summary>
/// Every BreakTime1 seconds of running, asks the obstacle manager to top up its queue.
/// </summary>
public class PoolTimerManager : MonoBehaviour {

	const float BreakTime1 = 2.0f;

	//Local Variables
	private float PoolTime1;
	private bool ResetTime1;

	void LateUpdate ()
	{
		if (!GameManager.Instance.IsPlayerRunning) 
		{
			return;
		}

		PoolTime1 +=Time.deltaTime;
		ResetTime1 = false;
		// Time left over past the 2 second mark is dropped when the timer resets.
		if (PoolTime1 > BreakTime1) 
		{
			StartCoroutine(ObstacleManager.Instance.PoolNextObstaclePrefab());
			
			ResetTime1 = true;
		}
		
		if (ResetTime1) 
		{
			PoolTime1 = 0.0f;
			ResetTime1 = true;
		}
	}
}
