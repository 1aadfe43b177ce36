/*
 * Moves a child object along its own local axes at 20 units per second while LocomotiveActivated
 * is set, after parking it 75 units down the section from where Awake found it. Every enable
 * re-parks it and clears the flag, so a reused section starts over.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Obstacle Scripts/DynamicLocomotive Controller")]
public class DynamicLocomotive_Controller : MonoBehaviour {
	
	public enum MoveDir{
		Forward,
		Backward,
		Left,
		Right,
		None
	}
	public Transform DynamicLocoObject;
	public Transform m_Trigger;
	public bool LocomotiveActivated = false;
	/// <summary>
	/// None, or any value LateUpdate does not test for, leaves the object standing still.
	/// </summary>
	public MoveDir m_MoveDirection = MoveDir.Backward;
	
	private float LocoMoveSpeed;
	private Player_Controller PIC;
	private static string Empty_Prefab_Path = "InGame/Prefabs/Items/EmptyPrefab";
	
	private BoxCollider TriggerBoxCollider;
	private GameObject EmptyPrefab;
	private float SectionPosZ;
	
	void Awake()
	{
		// The train's place in its section, before any activation moves it.
		if (DynamicLocoObject)
		{
			SectionPosZ = DynamicLocoObject.localPosition.z;
		}
	}
	
	void OnEnable()
	{
		LocoMoveSpeed = 20f;
		if(m_Trigger==null)
		{
			m_Trigger = Utils.FindChildByName(transform,"TriggerPrefab");
		}
		// Awake runs before OnEnable, so SectionPosZ is already recorded and each re-enable parks
		// from that spot, not from where the last run stopped.
		SetDynamicLocoMotivePos();
		LocomotiveActivated = false;
	}
	void OnDisable()
	{
		LocomotiveActivated = false;
	}

	// Use this for initialization
	void Start () 
	{
		PIC = Player_Controller.Instance;
	}

	void SetDynamicLocoMotivePos()
	{
		if (DynamicLocoObject)
		{
			Vector3 newpos = DynamicLocoObject.localPosition;
			// Puts the object 75 units ahead of its place in the section, wherever it was before.
			newpos.z = SectionPosZ + 75f;
			DynamicLocoObject.transform.localPosition = newpos;
		}
	}
	
	void LateUpdate()
	{
		if(LocomotiveActivated && DynamicLocoObject) 
		{
			if(m_MoveDirection == MoveDir.Forward){
				// Translate works in the object's local space, so the directions follow its
				// rotation; at 20 units per second a 0.05 s frame moves it 1 unit.
				DynamicLocoObject.transform.Translate(Vector3.forward*(Time.deltaTime*LocoMoveSpeed));
			}else if(m_MoveDirection == MoveDir.Backward){
				DynamicLocoObject.transform.Translate(-Vector3.forward*Time.deltaTime*LocoMoveSpeed);
			}else if(m_MoveDirection == MoveDir.Left){
				DynamicLocoObject.transform.Translate(Vector3.left*Time.deltaTime*LocoMoveSpeed);
			}else if(m_MoveDirection == MoveDir.Right){
				DynamicLocoObject.transform.Translate(Vector3.right*Time.deltaTime*LocoMoveSpeed);
			}
		}
	}
}
