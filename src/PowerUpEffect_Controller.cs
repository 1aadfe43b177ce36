using UnityEngine;

[AddComponentMenu("Scripts/Item Scripts/PowerUp Effect Controller")]

public class PowerUpEffect_Controller : MonoBehaviour {

	public Material EffectMaterial;		//Effect Material for Empower Disturbence
	private Transform Pivot_0A;			//Effect Pivot
	private Transform Pivot_0B;			//Effect Pivot
	private Transform Trail_0A;			//Effect Spike Controller
	private Transform Trail_0B;			//Effect Spike Controller


	public float EffectSpeed = 1f;				//Speed of Effect Rotation
	public float EffectLength = 1f;				//Spike Lenght of Effect
	public float EffectRadius = 2f;				//Radius of Effect
	public float EffectDisplaceAngle = 45f;		//Veritcal Displace Angle


	// Use this for initialization
	void Start () {
		Pivot_0A = transform.FindChild("Pivot_0A");
		Pivot_0B = transform.FindChild("Pivot_0B");

		Trail_0A = Pivot_0A.FindChild("Trail_0A");
		Trail_0B = Pivot_0B.FindChild("Trail_0B");

		// The two pivots tilt in opposite directions about z by EffectDisplaceAngle.
		Pivot_0A.localRotation = Quaternion.Euler(0f,0f, - EffectDisplaceAngle);
		Pivot_0B.localRotation = Quaternion.Euler(0f,0f, EffectDisplaceAngle);
	}
	
	// Update is called once per frame
	void Update () {
		//Keep Axis Normal.
		transform.rotation = Quaternion.Euler(0f,0f,0f);

		// Each pivot spins 10*EffectSpeed degrees per second about its own tilted up axis.
		Pivot_0A.Rotate(Vector3.up * Time.deltaTime * 10 * EffectSpeed);
		Pivot_0B.Rotate(Vector3.up * Time.deltaTime * 10 * EffectSpeed);

		// These are reapplied every frame, so inspector changes show at once.
		Trail_0A.GetComponent<TrailRenderer>().time = EffectLength;
		Trail_0B.GetComponent<TrailRenderer>().time = EffectLength;
		Trail_0A.transform.localPosition = new Vector3(EffectRadius,0f,0f);
		Trail_0B.transform.localPosition = new Vector3(-EffectRadius,0f,0f);

		// When this is null, the trails keep their own material.
		if(EffectMaterial!=null){
			Trail_0A.GetComponent<TrailRenderer>().material = EffectMaterial;
			Trail_0B.GetComponent<TrailRenderer>().material = EffectMaterial;
		}


	}
}
