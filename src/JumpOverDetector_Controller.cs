/*
 * Counts a barrier jump for missions whenever a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class JumpOverDetector_Controller : MonoBehaviour {

	void OnTriggerEnter(Collider Target)
	{
		if (Target.gameObject.tag == "Player") 
		{
			Mgr_Missions.Instance.UpdateBarrierJumpCount();
		}
	}
}
