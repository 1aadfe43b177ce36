/*
 * Plays the game's sound effects through one shared instance. Awake publishes it as Instance, and
 * Start loads the clips from Resources and adds five AudioSource components to this object. The
 * public play methods then route each clip to one of those sources. A call made before Start has
 * run finds null sources. SoundDisabled stops new sounds from starting, but coin pitch still rises
 * and the counter loop can still be stopped.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
	// Sound Toggle //
	public bool 				SoundDisabled;

	// Audio Clips - Used to load in once //
	private AudioClip 			Snd_Coin;
	private AudioClip			Snd_PowerUp;
	private AudioClip			Snd_Dodge;
	private AudioClip			Snd_HitDeath_A;
	private AudioClip			Snd_HitDeath_B;
	private AudioClip			Snd_Jump;
	private AudioClip			Snd_Smash_A;
	private AudioClip			Snd_Smash_B;
	private AudioClip			Snd_Stumble;
	private AudioClip			Snd_FemaleChase;
	private AudioClip			Snd_Count;
	private AudioClip			Snd_FemaleHey;
	private AudioClip			Snd_MaleOhOh;

	// Audio Components //
	private AudioSource			AS_Coins;
	private AudioSource			AS_PowerUp;
	private AudioSource			AS_Player;
	private AudioSource			AS_Female;
	private AudioSource			AS_Counter;
	
	// Audio Properties //
	private float MaxAudioPitch = 3.0f;
	private float Volume_Coin = 0.25f;
	private float Volume_Other = 0.5f;
	
	// Singleton. . .
	public static SoundManager Instance;




	/// <summary>
	/// Awake runs before any Start, so other scripts can reach Instance from their own Start. A
	/// later instance overwrites it.
	/// </summary>
	void Awake() 
	{	
		// If we have awoken. . .
		Instance = this;
	}
	


	void Start () 
	{	
		// Every time we start, load the clips and create the audio sources //
		LoadAudioClips();
		// The separate sources keep the coin pitch and the looping counter from changing how the
		// other sounds play.
		CreateAudioSource();
	}




	void LoadAudioClips()
	{		
		// Used to simplify the loading of the audio clips //
		Snd_Coin = Resources.Load("Sounds/Snd_Coin") as AudioClip;
		
		Snd_PowerUp = Resources.Load("Sounds/Snd_PowerUp") as AudioClip;
		
		Snd_Dodge = Resources.Load("Sounds/Snd_Dodge") as AudioClip;
		
		Snd_HitDeath_A = Resources.Load("Sounds/Snd_HitDeath_A") as AudioClip;
		
		Snd_HitDeath_B = Resources.Load("Sounds/Snd_HitDeath_B") as AudioClip;
		
		Snd_Jump = Resources.Load("Sounds/Snd_Jump") as AudioClip;
		
		Snd_Smash_A = Resources.Load("Sounds/Snd_Smash_A") as AudioClip;
		
		Snd_Smash_B = Resources.Load("Sounds/Snd_Smash_B") as AudioClip;
		
		Snd_Stumble = Resources.Load("Sounds/Snd_Stumble") as AudioClip;
		
		Snd_FemaleChase = Resources.Load("Sounds/Snd_FemaleChase") as AudioClip;
		
		Snd_Count = Resources.Load("Sounds/Snd_Count") as AudioClip;
		
		Snd_FemaleHey = Resources.Load("Sounds/Snd_FemaleHey") as AudioClip;
		
		Snd_MaleOhOh = Resources.Load("Sounds/Snd_MaleOhOh") as AudioClip;
	}
	
	

	void CreateAudioSource()
	{		
		// Create the audio sources directly as components on this object //
		AS_Coins = gameObject.AddComponent<AudioSource>();
		
		AS_PowerUp = gameObject.AddComponent<AudioSource>();

		AS_Player = gameObject.AddComponent<AudioSource>();
		
		AS_Female = gameObject.AddComponent<AudioSource>();
		
		AS_Counter = gameObject.AddComponent<AudioSource>();
	}



	public void Play_CoinSound(bool UpdatePitch)
	{
		// The pitch step below sits outside this check, so pickups keep raising the pitch while
		// sound is off.
		if(!SoundDisabled)
		{
			// Set the volume low //
			AS_Coins.volume = Volume_Coin;
			
			// Play the sound //
			AS_Coins.PlayOneShot(Snd_Coin);
		}
		
		// Update the pitch //
		if(UpdatePitch && AS_Coins.pitch < MaxAudioPitch)
		{
			AS_Coins.pitch += 0.1f;
		}
	}
	
	
	
	public void Play_PowerUpSound()
	{
		if(!SoundDisabled)
		{
			AS_PowerUp.volume = Volume_Other;
			AS_PowerUp.PlayOneShot(Snd_PowerUp);
		}
	}
	
	public void Play_HitDeathSound()
	{
		if(!SoundDisabled)
		{
			// Random.Range with integer bounds excludes the upper bound and returns 0 or 1, so
			// each clip plays about half the time.
			if(Random.Range(0, 2) > 0) 
			{
				// Volume is not set here, so this plays at the player source's default 1.0 until a
				// dodge or stumble has lowered it to 0.5.
				AS_Player.PlayOneShot(Snd_HitDeath_A);
			}
			else 
			{
				AS_Player.PlayOneShot(Snd_HitDeath_B);
			}
		}
	}
	
	public void Play_DodgeSound()
	{
		if(!SoundDisabled)
		{
			AS_Player.volume = Volume_Other;
			AS_Player.PlayOneShot(Snd_Dodge);
		}
	}
	
	public void Play_JumpSound()
	{
		if(!SoundDisabled)
		{
			AS_Player.PlayOneShot(Snd_Jump);
		}
	}
	
	public void Play_SmashSound()
	{
		if(!SoundDisabled)
		{
			if(Random.Range(0, 2) > 0) 
			{
				AS_Female.PlayOneShot(Snd_Smash_A);
			}
			else 
			{
				AS_Female.PlayOneShot(Snd_Smash_B);
			}
		}
	}
	
	public void Play_StumbleSound()
	{
		if(!SoundDisabled)
		{
			AS_Player.volume = Volume_Other;
			AS_Player.PlayOneShot(Snd_Stumble);
		}
	}
	
	public void Play_FemaleChase()
	{
		if(!SoundDisabled)
		{
			AS_Female.PlayOneShot(Snd_FemaleChase);
		}
	}
	
	/// <summary>
	/// Only starting is gated, so a loop started before sound was switched off can still be stopped.
	/// </summary>
	public void Play_CounterSound(bool Play)
	{
		if(!SoundDisabled || !Play)
		{
			if(Play)
			{
				AS_Counter.loop = true;
				// These settings are applied on every start because this source holds the only
				// looping clip. The raised pitch also speeds the count up.
				AS_Counter.pitch = 2.5f;
				AS_Counter.clip = Snd_Count;
				AS_Counter.Play();
			}
			else
			{
				AS_Counter.Stop();
			}
		}
	}
	
	public void Play_FemaleHey()
	{
		if(!SoundDisabled)
		{
			AS_Female.PlayOneShot(Snd_FemaleHey);
		}
	}
	
	public void Play_MaleOhOh()
	{
		if(!SoundDisabled)
		{
			AS_Player.PlayOneShot(Snd_MaleOhOh);
		}
	}
	
	
	
	public void ResetCoinPitch()
	{
		// A pitch of 1.0 is normal speed, which undoes every step added by Play_CoinSound.
		AS_Coins.pitch = 1.0f;
	}
}
