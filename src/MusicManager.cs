using UnityEngine;

/// <summary>
/// Plays the looping music on this object's AudioSource while sound is on.
/// </summary>
public class MusicManager : MonoBehaviour
{
	public static MusicManager Instance;

	void Awake()
	{
		Instance = this;
	}

	public void UpdateMusicManager(bool SoundDisabled)
	{
		AudioSource Music = GetComponent<AudioSource>();

		if (SoundDisabled)
		{
			Music.Stop();
		}
		else if (!Music.isPlaying)
		{
			Music.Play();
		}
	}
}
