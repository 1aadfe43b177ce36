using UnityEngine;

public class ObstaclePrefab_Controller : MonoBehaviour {

	public float Obstacle_Length = 72.0f;
	bool First_Time = true;
	// Use this for initialization
	void OnEnable()
	{
		// Passing true also finds inactive children, so everything is re-enabled before the
		// section is shown again.
		Transform[] allChildrenById = GetComponentsInChildren<Transform>(true);
				
		foreach(Transform child in allChildrenById)
		{
			child.gameObject.SetActive(true);
		}
		
		int RandomNum = Random.Range(1, 10);
		// Flips the section on alternate activations, plus at random on about half of the others.
		// Random.Range(1, 10) returns 1 to 9, four of which are even.
		if(RandomNum % 2 == 0 || !First_Time){
			for(int i = 0; i < transform.childCount; i++)
			{
				Transform ChildTransform = transform.GetChild(i);
				if(ChildTransform.tag == "Loco_Parent"){
					ChangeChildPositions(ChildTransform);
				}else if(ChildTransform.tag == "Coin_Parent"){
					ChangeChildPositions(ChildTransform);
				}else if(ChildTransform.tag == "Barricade_Parent"){
					ChangeChildPositions(ChildTransform);
				}else{
					Vector3 ChildPos = ChildTransform.transform.position;
					// Mirrors in world x, which flips across the track centre only when the track
					// runs along x = 0.
					ChildPos.x = ChildPos.x*-1;
					ChildTransform.transform.position = ChildPos;
				}
			}
		}
		First_Time = !First_Time;
	}
	
	void ChangeChildPositions(Transform parent){
		for(int i = 0; i < parent.childCount; i++)
		{
			Transform ChildTransform = parent.GetChild(i);
			Vector3 ChildPos = ChildTransform.transform.position;
			ChildPos.x = ChildPos.x*-1;
			ChildTransform.transform.position = ChildPos;
		}
	}
	
	public Vector3 GetObstacleEndPosition()
	{
		Vector3 newpos = transform.position;
		
		// The end point is the start plus Obstacle_Length along z, and the next section is placed
		// there.
		newpos.z += Obstacle_Length;
		
		return newpos;
	}
}
