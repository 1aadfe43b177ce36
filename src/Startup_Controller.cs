/*
 * Creates one parent object from a Resources prefab, either on Start or on the first call to
 * getPrefabParent, and hands out that same object from then on. Reset_SO moves it back to the
 * origin, so it needs the object to exist already.
 */
using UnityEngine;

public class Startup_Controller : MonoBehaviour {
	
	public static Startup_Controller Instance;
	private GameObject m_Prefab_Parent;
	
	private string Prefab_Moveback_Parent_Path = "InGame/Prefabs/startup/PrefabMoveBack";
	void Awake()
	{
		Instance = this;
	}
	// Use this for initialization
	
	void Start () {
		getPrefabParent();
	}
	public GameObject getPrefabParent()
	{
		if(m_Prefab_Parent == null)
		{
			m_Prefab_Parent = Instantiate(Resources.Load(Prefab_Moveback_Parent_Path)) as GameObject;
			m_Prefab_Parent.transform.Translate(Vector3.zero,Space.World);
			m_Prefab_Parent.SetActive(true);
		}
		return m_Prefab_Parent;
	}
	public void Reset_SO()
	{
		m_Prefab_Parent.transform.position  = Vector3.zero;
	}
}
