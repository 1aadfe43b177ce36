/*
 * Builds the running track from obstacle sections laid end to end, keeping up to four in a queue
 * ahead of the player. Reset_SO rebuilds the source in one of three modes: a TestSet cloned in
 * order, prefab assets instantiated per section, or a pool of pre-made inactive instances reused
 * in a shuffled order. PoolNextObstaclePrefab first prunes sections the player has passed, then
 * tops the queue up. Each new section starts at the end position of LastPrefab, and CurrentIndex
 * walks the source with wrap-around. That cursor is shared by all creation methods.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObstacleManager : MonoBehaviour
{

	private const string Prefab_Path = "InGame/Prefabs/Pf_Obstacles";
	private const string Prefab_Demo_Path = "InGame/Prefabs/pf_DemoSet";
	private List<GameObject> ObstacleCollection;
	private List<GameObject> PrefabsQueueList; //prefabs ready for player to touch/encounter



	private bool ShowDemoSet;
	private List<GameObject> DemoCollection;


	public static ObstacleManager Instance;
	/// <summary>
	/// The fill loops run up to and including this value, so the queue holds up to 4 sections, and
	/// pruning starts only once the count is above 3.
	/// </summary>
	private int MAX_PREFAB_QUEUE = 3;

	
	public List<GameObject> TestSet; // if connected this will be only path used in game
	public List<GameObject> DisableSet; //set of prefabs disable gameobjs

	public bool InstantiateAndDestroyPrefabs;
	private Object[] DemoPrefabs;
	private Object[] ObstaclePrefabs;
	private GameObject LastPrefab;
	
	
	//Extras for randomizing list
	private int Easy_ObstacleCount = 6;
	
	/// <summary>
	/// Band boundaries for ShuffleList: indices 0 to 5 form the first band, 6 to 29 the second, and
	/// the rest the third.
	/// </summary>
	private int Medium_ObstacleCount = 30;
	/// <summary>
	/// Starts at -1 so the first increment picks index 0.
	/// </summary>
	private int CurrentIndex = -1;		
	private GameObject m_Parent_Prefab;
	
	
	void Awake()
	{
		Instance = this;
	}




	void CreateInitialObstacleSet()
	{
		StartCoroutine (PoolNextObstaclePrefab ());

	}

	void Start()
	{
		ObstacleCollection = new List<GameObject>();
		DemoCollection = new List<GameObject>();
		PrefabsQueueList = new List<GameObject> ();
		// The lists must exist before Reset_SO, which builds the collections and the first
		// sections.
		Reset_SO ();
		if (DisableSet != null) 
		{
			for(int i = 0; i < DisableSet.Count; i++)
			{
				DisableSet[i].SetActive(false);
			}

		}
	}


	void CreatePrefabCollection()
	{
		if (TestSet != null && TestSet.Count > 0) 
		{
			// An empty queue gives i = 0 to 3, so four test sections are made; this branch returns
			// before shuffling or starting the pooling coroutine.
			for(int i = PrefabsQueueList.Count; i <= MAX_PREFAB_QUEUE; i++)
			{
				CreateTestPrefab();
			}
			return;
		}
		else
		{
			if (InstantiateAndDestroyPrefabs) 
			{
				// Only the assets are loaded here; CreateNextObstaclePrefab instantiates one per
				// section later.
				DemoPrefabs = Resources.LoadAll (Prefab_Demo_Path);
				ObstaclePrefabs = Resources.LoadAll (Prefab_Path);
			}
			else
			{
				//fill in demo Collection
				for (int i = 0; i < DemoCollection.Count; i++) {
					// Demo instances from an earlier reset are destroyed before new ones are made,
					// so repeated resets do not pile up copies.
					Destroy (DemoCollection [i]);
				}
				DemoCollection.Clear ();
				Object[] DemoPrefabs = Resources.LoadAll (Prefab_Demo_Path);
				for (int i = 0; i < DemoPrefabs.Length; i++) {
					
					GameObject Temp = Instantiate ((GameObject)DemoPrefabs [i],Vector3.zero, Quaternion.identity) as GameObject;
					// Unity appends "(Clone)" to instantiated names; stripping it gives the
					// asset's own name.
					Temp.name = Temp.name.Replace ("(Clone)", string.Empty).Trim ();
					Temp.SetActive(false);
					Temp.transform.parent = transform;
					DemoCollection.Add (Temp);
					
				}
				
				//fill in obstacle collection
				Object [] ObstaclePrefabs = Resources.LoadAll (Prefab_Path);
				for (int i = 0; i < ObstaclePrefabs.Length; i++) {
					
					GameObject Temp = Instantiate ((GameObject)ObstaclePrefabs [i],Vector3.zero, Quaternion.identity) as GameObject;
					Temp.name = Temp.name.Replace ("(Clone)", string.Empty).Trim ();
					Temp.SetActive(false);
					Temp.transform.parent = transform;
					ObstacleCollection.Add (Temp);
					
				}
			}

		}
		ShuffleList ();


		CreateInitialObstacleSet ();


	}
	/// <summary>
	/// Each element is swapped with a random element of its own band, so the first six sections
	/// stay in the first positions and the next twenty-four come after them. Only the order within
	/// a band changes. Random.Range with ints excludes its maximum.
	/// </summary>
	void ShuffleList()
	{
		//Shuffle the prefabs so the player does not play the same thing over and over again

		if (InstantiateAndDestroyPrefabs) 
		{
			Object Local;
			int RandIndex;
			
			
			for(int i = 0; i < Easy_ObstacleCount; i++)
			{
				Local = ObstaclePrefabs[i];
				RandIndex = Random.Range (0, Easy_ObstacleCount);
				ObstaclePrefabs[i] = ObstaclePrefabs[RandIndex];
				ObstaclePrefabs[RandIndex] = Local;
				
			}
			
			for(int i = Easy_ObstacleCount; i < Medium_ObstacleCount; i++)
			{
				Local = ObstaclePrefabs[i];
				RandIndex = Random.Range (Easy_ObstacleCount, Medium_ObstacleCount);
				ObstaclePrefabs[i] = ObstaclePrefabs[RandIndex];
				ObstaclePrefabs[RandIndex] = Local;
				
			}
			
			for(int i = Medium_ObstacleCount; i < ObstaclePrefabs.Length; i++)
			{
				Local = ObstaclePrefabs[i];
				RandIndex = Random.Range (Medium_ObstacleCount, ObstaclePrefabs.Length);
				ObstaclePrefabs[i] = ObstaclePrefabs[RandIndex];
				ObstaclePrefabs[RandIndex] = Local;
				
			}
		}
		else
		{
			GameObject Local;
			int RandIndex;
			
			
			for(int i = 0; i < Easy_ObstacleCount; i++)
			{
				Local = ObstacleCollection[i];
				RandIndex = Random.Range (0, Easy_ObstacleCount);
				ObstacleCollection[i] = ObstacleCollection[RandIndex];
				ObstacleCollection[RandIndex] = Local;
				
			}
			
			for(int i = Easy_ObstacleCount; i < Medium_ObstacleCount; i++)
			{
				Local = ObstacleCollection[i];
				RandIndex = Random.Range (Easy_ObstacleCount, Medium_ObstacleCount);
				ObstacleCollection[i] = ObstacleCollection[RandIndex];
				ObstacleCollection[RandIndex] = Local;
				
			}
			
			for(int i = Medium_ObstacleCount; i < ObstacleCollection.Count; i++)
			{
				Local = ObstacleCollection[i];
				RandIndex = Random.Range (Medium_ObstacleCount, ObstacleCollection.Count);
				ObstacleCollection[i] = ObstacleCollection[RandIndex];
				ObstacleCollection[RandIndex] = Local;
				
			}
		}
	}

	/// <summary>
	/// Called once at build time and also started by PoolTimerManager every two seconds of running.
	/// All the work runs before the first yield, so it is done by the time StartCoroutine returns;
	/// the wait only ends the coroutine.
	/// </summary>
	public IEnumerator PoolNextObstaclePrefab()
	{
		if (PrefabsQueueList.Count > MAX_PREFAB_QUEUE) 
		{
			DestroyOldPrefabs();		
		}

		if (TestSet != null && TestSet.Count > 0) 
		{
			// Loops from the current count up to 3 inclusive, so each call leaves four queued
			// sections. For example, after pruning to one section, i runs 1, 2 and 3, adding
			// three.
			for(int i = PrefabsQueueList.Count; i <= MAX_PREFAB_QUEUE; i++)
			{


					CreateTestPrefab();

			}
		}
		else if (ShowDemoSet) 
		{
			for(int i = PrefabsQueueList.Count; i <= MAX_PREFAB_QUEUE; i++)
			{
					CreateObstaclePrefabFromDemoSet();

			}
		}
		else 
		{
			for(int i = PrefabsQueueList.Count; i <= MAX_PREFAB_QUEUE; i++)
			{
				CreateNextObstaclePrefab();

			}
		}


		
		
		yield return new WaitForSeconds(0.00005f);
		
	}

	/// <summary>
	/// Always clones the TestSet entry, cycling through TestSet in order, and places it at the end
	/// of the previous section.
	/// </summary>
	void CreateTestPrefab()
	{
		
		if (PrefabsQueueList.Count > MAX_PREFAB_QUEUE) 
		{
			DestroyOldPrefabs ();
			
		}
		else 
		{
			
			Vector3 Newpos = Vector3.zero;
			
			// With no previous section, the first test or demo section sits at the origin.
			if(LastPrefab)
			{
				Newpos = LastPrefab.GetComponent<ObstaclePrefab_Controller>().GetObstacleEndPosition();
			}
			
			CurrentIndex ++;
			if(CurrentIndex >= TestSet.Count)
			{
				CurrentIndex = 0;
			}
			
			GameObject Temp = Instantiate(TestSet[CurrentIndex]) as GameObject;
			
			Temp.transform.position = Newpos;
			Temp.SetActive(true);
			
			LastPrefab = Temp;
			
			PrefabsQueueList.Add (Temp);
			
			
			
		}
	}

	void CreateObstaclePrefabFromDemoSet()
	{
		if (PrefabsQueueList.Count > MAX_PREFAB_QUEUE) 
		{
			DestroyOldPrefabs ();
			
		}
		else 
		{
			
			Vector3 Newpos = Vector3.zero;
			
			if(LastPrefab)
			{
				Newpos = LastPrefab.GetComponent<ObstaclePrefab_Controller>().GetObstacleEndPosition();
			}
			GameObject Temp = null;
			CurrentIndex ++;
			if(CurrentIndex >= DemoCollection.Count)
			{
				CurrentIndex = 0;
			}
			
			// Demo sections are pooled objects reused in order, not clones.
			Temp =DemoCollection [CurrentIndex];
			
			Temp.transform.position = Newpos;
			Temp.SetActive(true);
			
			LastPrefab = Temp;
			
			PrefabsQueueList.Add (Temp);
			
			
			
		}
	}

	void CreateNextObstaclePrefab()
	{
		if (PrefabsQueueList.Count > MAX_PREFAB_QUEUE) 
		{
			DestroyOldPrefabs ();
			
		}
		else 
		{
			
			Vector3 Newpos = Vector3.zero;
			
			if(LastPrefab)
			{
				Newpos = LastPrefab.GetComponent<ObstaclePrefab_Controller>().GetObstacleEndPosition();
			}
			else
			{
				// The first section from the obstacle source starts at z 25 rather than at the
				// origin.
				Newpos.z +=25;
			}
			GameObject Temp = null;
			CurrentIndex ++;

			if (InstantiateAndDestroyPrefabs) 
			{
				if(CurrentIndex >= ObstaclePrefabs.Length)
				{
					CurrentIndex = 0;
				}
				
				
				Temp = Instantiate ((GameObject)ObstaclePrefabs [CurrentIndex],Vector3.zero, Quaternion.identity) as GameObject;
			}
			else
			{
				if(CurrentIndex >= ObstacleCollection.Count)
				{
					CurrentIndex = 0;
				}
				
				// Pooled mode moves and reactivates an existing instance instead of creating one.
				Temp =ObstacleCollection [CurrentIndex];
			}
			Temp.transform.parent = transform;
			Temp.transform.position = Newpos;
			Temp.SetActive(true);
			
			LastPrefab = Temp;
			
			PrefabsQueueList.Add (Temp);
			
			
			
		}
	}
	
	/// <summary>
	/// Does nothing unless the player is running. Walks the queue from the oldest section and stops
	/// at the first one not yet left behind, which relies on sections being queued in order of
	/// increasing z.
	/// </summary>
	void DestroyOldPrefabs()
	{
		if (!GameManager.Instance.IsPlayerRunning) 
		{
			return;
		}
		
		Vector3 PlayerPos = Player_Controller.Instance.gameObject.transform.position;
		
		for(int i = 0; i < PrefabsQueueList.Count; i++)
		{
			float ObstacleLength = PrefabsQueueList[i].GetComponent<ObstaclePrefab_Controller>().Obstacle_Length+2.0f;
			// A section counts as passed once its start lies more than its length plus 2 behind
			// the player. With length 72 and the player at z 200, a section starting below z 126
			// is removed.
			if(((PrefabsQueueList[i].transform.position.z) < (PlayerPos.z - ObstacleLength)))
			{
				// In pooled mode the section is only deactivated and stays in ObstacleCollection
				// for reuse.
				PrefabsQueueList[i].SetActive(false);
				// Test-set sections are clones in either mode.
				if (InstantiateAndDestroyPrefabs || (TestSet != null && TestSet.Count > 0)) 
				{
					GameObject DeletingObj = PrefabsQueueList[i];
					Destroy(DeletingObj);
				}

				PrefabsQueueList.RemoveAt(i);
				
				// RemoveAt shifts the next section into index i, so the index is stepped back to
				// check it.
				i = i-1;
			}
			else
			{
				break;
			}
		}
	}
	
	
	
	/// <summary>
	/// Clears all sections and cursors and rebuilds the collections. In pooled mode, queued objects
	/// are only cleared from the list because they are the same objects already destroyed with
	/// ObstacleCollection, but for test-set clones, which are destroyed.
	/// </summary>
	public void Reset_SO()
	{
		// Clearing LastPrefab makes the next section start from the mode's initial position.
		LastPrefab = null;

		if(ObstacleCollection != null)
		{
			//remove all objects of obstacle collection
			for(int i = 0; i < ObstacleCollection.Count; i++)
			{
				Destroy(ObstacleCollection[i].gameObject);
			}
			
			ObstacleCollection.Clear();
			
			if (InstantiateAndDestroyPrefabs || (TestSet != null && TestSet.Count > 0)) 
			{
				foreach(GameObject Obj in PrefabsQueueList)
				{
					Destroy(Obj);
				}
			}
			
			PrefabsQueueList.Clear();
		}




		CurrentIndex = -1; 
		CreatePrefabCollection ();

	}
}
