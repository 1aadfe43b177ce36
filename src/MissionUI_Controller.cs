/*
 * Shows or hides the mission panel; opening it refreshes the regular and daily mission lists into
 * their parent transforms, and the back button closes it and moves the camera back toward the main
 * view.
 */
using UnityEngine;

public class MissionUI_Controller : MonoBehaviour {

		public static MissionUI_Controller Instance;
		public bool IsMissionMenuVisible;
		public Transform MissionSetParent;
		public Transform DailyMissionSetParent;

    void Awake()
	{
		Instance = this;

	}
	// Use this for initialization
	void Start () {
		ShowHide_MissionMenu (false);
	}
	
	public void ShowHide_MissionMenu (bool Show) {
		
		this.gameObject.GetComponent<dfPanel> ().IsEnabled = Show;
		this.gameObject.GetComponent<dfPanel> ().IsVisible = Show;
		
		IsMissionMenuVisible = Show;
		
		// Values are only refreshed on show, not on hide.
		if(Show)
		{
			Mgr_Missions.Instance.UpdateMissionValues(MissionSetParent);
			Mgr_DailyMissions.Instance.UpdateDailyMissionValues(DailyMissionSetParent);
		}
	}
	
	public void OnClick_BackButton()
	{
		ShowHide_MissionMenu (false);
		MMCamera_Controller.Instance.MoveToPoint (MMCamera_Controller.TargetCamPoint.TowardsMain_FromMission);

	}
}
