using UnityEngine;

public class Water_Controller : MonoBehaviour {

	
	public Vector2 AnimSpeed = new Vector2(1f,0f);	//the UV animation scrolling speed
	private Vector2 uvOffset = Vector2.zero;	//UVAnimation offset
	
	// Update is called once per frame
	void LateUpdate () {
		//Keep UVAnimating Continiously..
		uvOffset += (AnimSpeed * Time.deltaTime);
		renderer.material.SetTextureOffset ("_MainTex", uvOffset);
	}


}
