/*
 * Mirrors the shield power-up state onto a shield effect. Update polls PowerUp_Manager each frame
 * and, only when the state changes, switches the Animator and every child MeshRenderer through
 * EnableDisableShield. FXActive remembers the last state applied, and Start hides the effect
 * first.
 */
using UnityEngine;

public class ShieldFX_Controller : MonoBehaviour
{
	public bool ActivateShieldFX = false;
	
	private bool FXActive = false;
	
	private Animator 		Anim;
	private MeshRenderer[]	FXMeshes;

	// Use this for initialization
	void Start ()
	{
		Anim = GetComponent<Animator>();
		FXMeshes = transform.GetComponentsInChildren<MeshRenderer>();
		
		EnableDisableShield(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		ActivateShieldFX = 	PowerUp_Manager.Instance.ShieldActive;
		

		if(ActivateShieldFX)
		{
			if(!FXActive)
			{
				EnableDisableShield(true);
				FXActive = true;
			}
		}
		else
		{
			if(FXActive)
			{
				EnableDisableShield(false);
				FXActive = false;
			}
		}
		
		
		
	}
	
	void EnableDisableShield(bool Activate)
	{
		try
		{
			Anim.enabled = Activate;
			
			for(int x=0; x < FXMeshes.Length; x++)
			{
				FXMeshes[x].enabled = Activate;
			}
		}
		catch(UnityException e)
		{
			Debug.Log("EnableDisableShield e: " + e.ToString());
		}
	}
}
