/*
 * Exposes the most recently awakened instance through the static Instance field.
 */
using UnityEngine;

public class ObstacleDestroyer_Controller : MonoBehaviour 
{
	public static ObstacleDestroyer_Controller Instance;

	void Awake()
	{
		Instance = this;
	}

}
