/*
 * Captures the rendered frame as a PNG, saves it in the screenshot directory given by
 * PluginManager, and hands the file path to PluginManager for sharing. TakeHiResShot sets a flag
 * and starts the capture coroutine, which clears the flag when done.
 */
using UnityEngine;
using System.Collections;

public class TakeScreenShot : MonoBehaviour {

    private bool takeHiResShot = false;
    public static TakeScreenShot Instance;

    int width = 720;
    int height = 1280;
	// Use this for initialization
    void Awake() {
        Instance = this;
    }
	void Start () {
        // The screen size is read only once here, so a later resolution change still captures at
        // the startup size.
        width = Screen.width;
        height = Screen.height;
	}

    public static string ScreenShotName()
    {
        string defaultPath = PluginManager.Instance.getScreenShotDirectory();
        // Names have one-second resolution, so two shots in the same second share a name and the
        // later write replaces the file.
        return string.Format("{0}/screen_{1}.png",
                         defaultPath,
                         System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
    }

    public void TakeHiResShot()
    {
        takeHiResShot = true;
        StartCoroutine(MyScreenShot());
    }

    private IEnumerator MyScreenShot()
    {
        if (takeHiResShot)
        {
            // Waiting for the end of the frame lets ReadPixels copy the finished frame rather than
            // a partly drawn one.
            yield return new WaitForEndOfFrame();
            Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
            tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
            tex.Apply();
            byte[] bytes = tex.EncodeToPNG();
            Destroy(tex);

            string filename = ScreenShotName();
            System.IO.File.WriteAllBytes(filename, bytes);
            Debug.Log(string.Format("Took screenshot to: {0}", filename));
            PluginManager.Instance.shareMyScreenShot(filename);
            takeHiResShot = false;
        }
    }
}
