using UnityEngine;

[AddComponentMenu("Scripts/Utilities/Smooth Look At")]
public class SmoothLookAt : MonoBehaviour {
    public Transform Target;
    public bool Smooth = true;
    public float Damping = 6.0f;

	// Use this for initialization
    void Start()
    {
        // Freezing rotation keeps physics from turning the body against the scripted rotation.
        if (rigidbody)
        {
            rigidbody.freezeRotation = true;
        }
	}
	
	// Update is called once per frame
	void LateUpdate ()
    {
        if (Target)
        {
            if (Smooth)
            {
                // Look at and dampen the rotation
                Quaternion Rotation = Quaternion.LookRotation(Target.position - transform.position);
                // Damping 6 at 60 fps gives a slerp fraction of 0.1 per frame.
                transform.rotation = Quaternion.Slerp(transform.rotation, Rotation, Time.deltaTime * Damping);
            }
            else
            {
                //Just lookat
                transform.LookAt(Target);
            }
        }
	}
}
