using UnityEngine;

public class PlayerFollower : MonoBehaviour {
    public Transform mTargetToFollow;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void LateUpdate () {

        // Runs in LateUpdate, after the target has moved. Only position is copied.
        transform.position = mTargetToFollow.position;
	}
}
