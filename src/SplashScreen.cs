/*
 * Hides the loading object, then after one second shows it and loads the scene named Game.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour
{
	public GameObject loadingObject;

	// Use this for initialization
	void Start ()
	{
		InvokeRepeating("ShowMainScreen",1f,0f);

		if(loadingObject != null)
		{
			loadingObject.SetActive(false);
		}

	}
	void ShowMainScreen()
	{
		if(loadingObject != null)
		{
				loadingObject.SetActive(true);
		}

		Application.LoadLevel ("Game");

	}
}
