using UnityEngine;
using System.Collections;

public class FPSPrint : MonoBehaviour
{
    public GUIStyle textStyle;  // General tab in Inspector window to choose your font, size, position, etc.
    public float frequency = 0.5f;  // The update frequency of the fps
	public int FramesPerSec { get; protected set; }

    void Start()
    {
        StartCoroutine(FPS());
    }

    private IEnumerator FPS()
    {
        for(;;)
        {
            // Capture frame-per-second
            int lastFrameCount = Time.frameCount;
            float lastTime = Time.realtimeSinceStartup;
            // WaitForSeconds runs on scaled time, so with timeScale at 0 no new sample is taken.
            yield return new WaitForSeconds(frequency);
            float timeSpan = Time.realtimeSinceStartup - lastTime;
            int frameCount = Time.frameCount - lastFrameCount;
 
            // Store it
            FramesPerSec = Mathf.RoundToInt(frameCount / timeSpan);
        }
    }

    void OnGUI()
    {
		GUI.Label(new Rect(10, 200, 60, 60), "FPS: " + FramesPerSec.ToString(), textStyle);
    }
}
