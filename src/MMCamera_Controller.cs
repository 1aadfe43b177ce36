/*
 * Glides the menu camera between fixed poses and, once it arrives, opens the menu panel tied to
 * that pose unless a cinematic is flagged. MoveToPoint records the target, snapshots the current
 * position and Euler angles as the start, and picks the destination pose. It then starts the
 * MakeTransition coroutine, which interpolates both values over about 0.55 seconds. Reset_SO snaps
 * straight to the centre pose with no animation or UI change.
 */
using UnityEngine;
using System.Collections;

public class MMCamera_Controller : MonoBehaviour
{

    Vector3 SourcePoint;
    Vector3 DestinationPoint;
    Vector3 SourceRot;
    Vector3 DestinationRot;
    /// <summary>
    /// Seconds for a full move at time scale 1.
    /// </summary>
    float TransitionDuration = 0.55f;
    /// <summary>
    /// Transition progress from 0 to 1, reset at the start of each move.
    /// </summary>
    public float TimeValue;

    public static MMCamera_Controller Instance;

    Vector3 CentrePoint = new Vector3(2, 3.5f, -38);
    Vector3 CentreRot = new Vector3(0, 366, 0);

    Vector3 ShopPoint = new Vector3(1, 2.5f, -36.5f);
    Vector3 ShopRot = new Vector3(0, -35, 0);

    Vector3 FocusPoint_OnReset = new Vector3(2, 3.5f, -38);
    Vector3 FocusRot_OnReset = new Vector3(0, 6, 0);

    Vector3 MissionPoint = new Vector3(1, 2.5f, -36.5f);
    Vector3 MissionRot = new Vector3(0, -35, 0);

    Vector3 MainPoint_FromMission = new Vector3(2, 3.5f, -38);
    Vector3 MainRot_FromMission = new Vector3(0, 366, 0);

    public enum TargetCamPoint
    {
        TowardsCentre, TowardsShop, TowardsFocusPoint, TowardsMission, TowardsMain_FromMission
    };

    /// <summary>
    /// Read by MakeTransition after the move ends to choose which menu to show.
    /// </summary>
    TargetCamPoint Target;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
	void Start ()
    {
        MoveToPoint(TargetCamPoint.TowardsCentre);
	}

    public void MoveToPoint(TargetCamPoint Tar)
    {
        // TowardsFocusPoint has no branch, so it only records Target and starts no move.
        Target = Tar;
        if (Target == TargetCamPoint.TowardsCentre)
        {
            SourcePoint         = transform.position;
            SourceRot           = transform.eulerAngles;

            DestinationPoint    = CentrePoint;
            DestinationRot      = CentreRot;
            // Started by name, so it can be stopped with StopCoroutine("MakeTransition").
            StartCoroutine("MakeTransition");
        }
        else if (Target == TargetCamPoint.TowardsShop)
        {
            SourcePoint         = transform.position;
            SourceRot           = transform.eulerAngles;

            DestinationPoint    = ShopPoint;
            DestinationRot      = ShopRot;
            StartCoroutine("MakeTransition");
        }
        else if(Target == TargetCamPoint.TowardsMission)
        {
            SourcePoint         = transform.position;
            SourceRot           = transform.eulerAngles;

            DestinationPoint    = MissionPoint;
            DestinationRot      = MissionRot;
            StartCoroutine("MakeTransition");
        }
        else if (Target == TargetCamPoint.TowardsMain_FromMission)
        {
            SourcePoint         = transform.position;
            SourceRot           = transform.eulerAngles;

            DestinationPoint    = MainPoint_FromMission;
            DestinationRot      = MainRot_FromMission;
            StartCoroutine("MakeTransition");
        }
    }

    IEnumerator MakeTransition()
    {
        TimeValue = 0;
        while (TimeValue < 1)
        {
            // deltaTime is already scaled, so the time scale counts twice. At 60 fps and scale 1,
            // each frame adds about 0.0303 and a move takes about 19 frames; at scale 0 it never
            // advances.
            TimeValue           += Time.deltaTime * (Time.timeScale / TransitionDuration);
            // Vector3.Lerp clamps t, so the last step that pushes TimeValue past 1 lands exactly
            // on the destination.
            transform.position   = Vector3.Lerp(SourcePoint, DestinationPoint, TimeValue);
            // Angles are lerped as plain numbers, so the turn follows the numeric difference
            // rather than the shortest arc.
            transform.eulerAngles= Vector3.Lerp(SourceRot, DestinationRot, TimeValue);
            yield return null;
        }

        // Menus open only after the camera has arrived, and the target recorded by MoveToPoint
        // decides which one.
        if (!CinematicManager.Instance.StartCinematic)
        {
            if (Target == TargetCamPoint.TowardsCentre || Target == TargetCamPoint.TowardsMain_FromMission)
            {
                MainUI_Controller.Instance.ShowHide_MainUI(true);
                UserPopUp.Instance.ShowHide_UPU(true);
            }
            else if (Target == TargetCamPoint.TowardsShop)
            {
                Shop_Controller.Instance.ShowHide_ShopMenu(true);
            }
            else if (Target == TargetCamPoint.TowardsMission)
            {
                MissionUI_Controller.Instance.ShowHide_MissionMenu(true);
            }
        }
    }

    public void Reset_SO()
    {
        transform.position    = CentrePoint;
        transform.eulerAngles = CentreRot;
    } 
}
