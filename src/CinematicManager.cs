/*
 * Switches between a menu camera and a player camera and starts the game through GameManager.
 * InitiateCinematic and ResartGameWithoutCinematic both go straight to game mode and clear the
 * cinematic flags. Reset_SO returns to the menu camera and snaps MMCamera_Controller to its centre
 * pose.
 */
using UnityEngine;
using System.Collections;

public class CinematicManager : MonoBehaviour
{
    public static CinematicManager Instance;

    public Transform PlayerCamera;
    public Transform MainMenuCamera;
    // Use this for initialization
    void Awake()
    {
        // Set in Awake so other components can reach it from their Start; a later instance
        // overwrites the earlier one.
        Instance = this;
    }
	void Start ()
    {
	}

    public bool StartCinematic = false;

    bool IsFemaleFinished = false;
    bool IsFocusInStarted = false;
    bool IsFocusOutStarted = false;
    bool IsMaleStarted = false;
    bool IsOhOhPlayed = false;

    public void InitiateCinematic()
    {
        ResartGameWithoutCinematic();
    }

    public void ResartGameWithoutCinematic()
    {
        // GameManager.StartGame runs before the flags below are cleared, so anything it reads from
        // StartCinematic still sees the previous value.
        StartGame();

        IsFemaleFinished    = false;
        IsFocusInStarted    = false;
        IsFocusOutStarted   = false;
        IsMaleStarted       = false;
        IsOhOhPlayed        = false;
        StartCinematic      = false;
    }

    void StartGame()
    {
        SetCameraMode(CameMode.Game);
        GameManager.Instance.StartGame();
    }

    public enum CameMode
    {
        Cinematic, Game
    }

    public void SetCameraMode(CameMode Mode)
    {
        // Exactly one of the two cameras is left active, and both fields must be assigned in the
        // inspector.
        if (Mode == CameMode.Cinematic)
        {
            PlayerCamera.gameObject.SetActive(false);
            MainMenuCamera.gameObject.SetActive(true);
        }
        else
        {
            MainMenuCamera.gameObject.SetActive(false);
            PlayerCamera.gameObject.SetActive(true);
        }
    }

    public void Reset_SO()
    {
        SetCameraMode(CameMode.Cinematic);
        MMCamera_Controller.Instance.Reset_SO();
    }

    IEnumerator WaitStart()
    {
        // Waits a quarter second, then starts the camera move to the centre pose and marks the
        // focus-out step as started.
        yield return new WaitForSeconds(0.25f);
        MMCamera_Controller.Instance.MoveToPoint(MMCamera_Controller.TargetCamPoint.TowardsCentre);
        IsFocusOutStarted = true;
    }
}
