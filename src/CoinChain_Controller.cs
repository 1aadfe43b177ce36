/*
 * Spawns seven coin prefabs in a forward-stepping arch, parents them to this object and flags each
 * as an arch coin so collecting it plays the arch sound.
 */
using UnityEngine;

public class CoinChain_Controller : MonoBehaviour {

	public Transform CoinPrefab;
	private Transform[] CoinChain;

	public float ArchHeight = 2.5f;
	public float ForwardGap = 1.75f;
	private float UpWardAngle = 25.71f;

	// Use this for initialization
	void Start () {
		CreateArchOfSeven ();
	}


	void CreateArchOfSeven()
	{
		CoinChain = new Transform[7];
		
		Vector3 Star = Vector3.zero + this.transform.position;
		
		
		for (int i=0; i<CoinChain.Length; i++) {
			CoinChain[i] = Instantiate(CoinPrefab, Star, Quaternion.identity) as Transform;
			CoinChain[i].name = CoinChain[i].name.Replace("(Clone)",string.Empty).Trim();
			CoinChain[i].GetComponent<Coin_Controller>().IsArchCoin= true;

			//Calculate the position of the Star
			Star.z += ForwardGap;
			// Each step adds about 180/7 degrees, so coin i sits at sin(i*25.71°)*ArchHeight above
			// the base. Coin 0 is at base height, and coins 3 and 4 are near 2.44 with the default
			// 2.5.
			Star.y = this.transform.position.y + (Mathf.Sin((UpWardAngle * Mathf.PI)/180) * ArchHeight) ;
			UpWardAngle += 25.71f;
			
			//Parent this to track.
			CoinChain[i].parent = this.transform;
			CoinChain[i].gameObject.isStatic = true;
		}
	}

}
