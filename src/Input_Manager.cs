/*
 * Turns raw input into named events, sent by SendMessage to every GameObject in the scene. Each
 * frame, Escape quits the application and touches are read for double taps and four-direction
 * swipes. Further methods detect the same swipes and double taps from the mouse, and track left
 * and right joystick pushes, which only log. Every swipe picks its direction from the dominant
 * axis of the movement. The tracking state for each detector lives in the fields declared beside
 * it.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Utilities/Input Manager")]
public class Input_Manager : MonoBehaviour {

    void Start ()
    {
 
    }

    void Update()
    {
        // GetKeyUp fires once on release, so holding Escape does not repeat; on Android the back
        // button also arrives as Escape.
        if (UnityEngine.Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }
        DetechHandheldTouches();
    }

    //To detect handheld touch gestures
	int SwipeID = -1;
        /// <summary>
        /// SwipeID is -1 when no finger is tracked; otherwise it is the fingerId whose start
        /// position is in TouchStartPos. A swipe needs more than this many screen pixels of travel.
        /// </summary>
        float TouchMinMovement = 10.0f;
        Vector2 TouchStartPos;

        void DetechHandheldTouches()
        {
            foreach (Touch touch in Input.touches)
            {
                // Only the frame the second tap begins counts, so a double tap is sent once however
                // long the finger stays down.
                if (touch.tapCount == 2 && touch.phase == TouchPhase.Began)
                {
                    BroadCastCall("OnDoubleTap");
                }

                Vector2 Position = touch.position;

                // Only one finger is tracked at a time. A touch that begins while another is
                // tracked falls to the else branch and is ignored, because its fingerId differs.
                if (touch.phase == TouchPhase.Began && SwipeID == -1)
                {
                    SwipeID = touch.fingerId;
                    TouchStartPos = Position;
                }
                else
                {
                    if (touch.fingerId == SwipeID)
                    {
                        Vector2 Movement = Position - TouchStartPos;

                        // Example: a move of (30, -12) has magnitude about 32.3, above 10, and
                        // |30| > |-12| with x positive, so OnSwipeRight is sent. Equal |x| and |y|
                        // go to the vertical branch.
                        if (touch.phase == TouchPhase.Moved && Movement.magnitude > TouchMinMovement)
                        {
                            // Clearing the id here yields one swipe per gesture. Later Moved and
                            // Ended phases of the same finger then match nothing, so TouchReset is
                            // not sent after a swipe.
                            SwipeID = -1;
                            if (Mathf.Abs(Movement.x) > Mathf.Abs(Movement.y))
                            {
                                if (Movement.x > 0.0f)
                                {
                                    BroadCastCall("OnSwipeRight");
                                }
                                else
                                {
                                    BroadCastCall("OnSwipeLeft");
                                }
                            }
                            else
                            {
                                if (Movement.y > 0.0f)
                                {
                                    BroadCastCall("OnSwipeUp");
                                }
                                else
                                {
                                    BroadCastCall("OnSwipeDown");
                                }
                            }
                        }
                        else if ((touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended))
                        {
                            BroadCastCall("TouchReset");
                            SwipeID = -1;
                        }
                    }
                }
            }
        }

        //To detect mouse drags
        float MouseMinMovement = 10.0f;
        Vector3 MouseStartPos;
        /// <summary>
        /// Compares only the press and release positions, so the path in between does not matter
        /// and nothing fires until release. It uses the same 10-pixel threshold and axis rules as
        /// the touch swipe.
        /// </summary>
        void DetectMouseDrags()
        {
            if (Input.GetMouseButtonDown(0))
            {
                MouseStartPos = Input.mousePosition;
            }

            if (Input.GetMouseButtonUp(0))
            {
                Vector3 Movement = Input.mousePosition - MouseStartPos;

                if (Movement.magnitude > MouseMinMovement)
                {
                    if (Mathf.Abs(Movement.x) > Mathf.Abs(Movement.y))
                    {
                        if (Movement.x > 0.0f)
                        {
                            BroadCastCall("OnSwipeRight");
                        }
                        else
                        {
                            BroadCastCall("OnSwipeLeft");
                        }

                    }
                    else
                    {
                        if (Movement.y > 0.0f)
                        {
                            BroadCastCall("OnSwipeUp");
                        }
                        else
                        {
                            BroadCastCall("OnSwipeDown");
                        }
                    }
                }
            }
        }

        //To detect mouse double clicks
        float DoubleClickStartTime;
        void DetectMouseDoubleClicks()
        {
            if (Input.GetMouseButtonUp(0))
            {
                // Two releases less than 0.25 s apart count as a double click.
                if (Time.time - DoubleClickStartTime < 0.25f)
                {
                    BroadCastCall("OnDoubleTap");
                    Time.fixedDeltaTime = 0;
                    // Resetting to -1 keeps a third quick release from pairing with the second, so
                    // that release starts a new pair instead.
                    DoubleClickStartTime = -1.0f;
                }
                else
                {
                    DoubleClickStartTime = Time.time;
                }
            }
        }

        //To detect joystick movements
        bool Axis_Lefted;
        bool Axis_Righted;
        void DetectJoySticks()
        {
            // Does nothing while no joystick name is reported.
            if ((Input.GetJoystickNames().Length) > 0)
            {

                // The left latch sets when the axis drops below -0.25 and clears only while the
                // axis sits in (-0.25, 0]. A jump straight to the right side leaves it set; the
                // right latch mirrors this.
                if (!Axis_Lefted)
                {
                    if (Input.GetAxis("Horizontal") < -0.25f)
                    {
                        Debug.Log("Swiped Left");
                        Axis_Lefted = true;
                    }
                }
                else
                {
                    if (Input.GetAxis("Horizontal") <= 0 && Input.GetAxis("Horizontal") > -0.25f)
                    {
                        Axis_Lefted = false;
                    }
                }

                if (!Axis_Righted)
                {
                    if (Input.GetAxis("Horizontal") > 0.25f)
                    {
                        Debug.Log("Swiped Right");
                        Axis_Righted = true;
                    }
                }
                else
                {
                    if (Input.GetAxis("Horizontal") >= 0 && Input.GetAxis("Horizontal") < 0.25f)
                    {
                        Axis_Righted = false;
                    }
                }
            }
        }

        //To Broadcast function to every game object
        void BroadCastCall(string FunctionName)
        {
            // FindObjectsOfType returns only active objects, and SendMessage calls the named
            // method on every script of each one. DontRequireReceiver lets objects without that
            // method pass silently, but every event walks the whole scene.
            GameObject[] Arr_Obj = FindObjectsOfType(typeof(GameObject)) as GameObject[];
            foreach (GameObject Obj in Arr_Obj)
            {
                Obj.SendMessage(FunctionName, SendMessageOptions.DontRequireReceiver);
            }
        }
}
