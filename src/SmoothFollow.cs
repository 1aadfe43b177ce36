using UnityEngine;

[AddComponentMenu("Scripts/Utilities/Smooth Follow")]
public class SmoothFollow : MonoBehaviour
{
    public bool Follow;

    public Transform target;

    public float LookAtOffHeight;
    public float DistanceToTarget = 10.0f;

    public float SourceHeight = 5.0f;
    public float SourceHeightDamping = 2.0f;

    public float RotationDamping = 3.0f;

	// Update is called once per frame
	void LateUpdate ()
    {
        // This guard covers both the follow step and the look-at below.
        if (!target)
        {
            return;
        }

        if (Follow)
        {
            // Calculate the current rotation angles
            float wantedRotationAngle = target.eulerAngles.y;
            // Only the target's yaw is followed, and its pitch and roll are ignored. The camera
            // aims for SourceHeight above the target.
            float wantedHeight = target.position.y + SourceHeight;

            float currentRotationAngle = transform.eulerAngles.y;
            float currentHeight = transform.position.y;

            // Damp the rotation around the y-axis
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, RotationDamping  * Time.deltaTime);

            // Damp the height
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, SourceHeightDamping * Time.deltaTime);

            // Convert the angle into a rotation
            Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target
            transform.position = target.position;
            transform.position -= currentRotation * Vector3.forward * DistanceToTarget;

            // Set the height of the camera
            Vector3 Pos = transform.position;
            Pos.y = currentHeight;
            transform.position = Pos;
        }

        // Always look at the target        
        Vector3 HeadPos = target.position;
        HeadPos.y += LookAtOffHeight;
        transform.LookAt(HeadPos);
	}
}
