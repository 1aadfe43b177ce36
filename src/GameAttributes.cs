using UnityEngine;

/// <summary>
/// Game-wide settings set in the scene: the run speed and the shared materials.
/// </summary>
public class GameAttributes : MonoBehaviour
{
	public static GameAttributes Instance;

	public float MoveSpeed;
	public Material[] Materials;

	void Awake()
	{
		Instance = this;
	}

	public Material GetMaterial(int Index)
	{
		return Materials[Index];
	}
}
