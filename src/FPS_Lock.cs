/*
 * Turns off vertical sync on start so the TargetFPS frame cap takes effect.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Utilities/FPS Lock")]
public class FPS_Lock : MonoBehaviour 
{
	public int TargetFPS;
	
	void Start() 
	{		
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = TargetFPS;
	}
}
