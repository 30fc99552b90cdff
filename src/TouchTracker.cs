/*
 * Tracks one finger touch and turns it into driving input for the PlayerCar_Script on the given
 * transform. The constructor records the first touch, then runs Begin, which tests the position
 * against the player's steering area and on-screen button rects, and Update, which passes the
 * steering position and a ±0.9 throttle to the player. Several flags and finger ids are static, on
 * this class or on PlayerCar_Script, so all trackers share them. The reset methods and End clear
 * that state when the finger lifts, and Clean only clears the dirty mark that Update sets.
 */
using System;
using UnityEngine;

[Serializable]
public class TouchTracker
{
    public int fingerId;
    [NonSerialized]
    public static Touch touch;
    public bool isDirty;
    public float totalTime;
    public Touch firstTouch;
    private Transform cube;
    private Camera cameraC;

    public Transform target;

    public bool steering = false;
    [NonSerialized]
    public static bool moveForward = false;
    public bool moveBackward = false;
    public bool gearChanged = false;
    [NonSerialized]
    public static bool brake = false;
    public bool steer = true;
    public PlayerCar_Script player ;
    public Vector2 touchPos;




    private int fingureIdStairing = -1;
    private int fingureIdOther = -1;

    public float rotationAngle;
    public int rotAngleLimit = 360;

    public TouchTracker(Touch firstTouch, Transform transform)
    {
        fingerId = firstTouch.fingerId;
        this.firstTouch = firstTouch;
        this.target = transform;
        this.player = transform.GetComponent<PlayerCar_Script>();
        
        Begin(firstTouch);
        Update(firstTouch);
    }

    [Serializable]
    public enum eDirections
    {
        Right,
        Left,
        Down,
        Up
    }

    public virtual void Begin(Touch touch)
    {
        // Flips y so the origin is the top-left corner, the space in which the player's rects are
        // tested; on a 1080-high screen, y 100 becomes 980.
        touchPos = new Vector2(touch.position.x, Screen.height - touch.position.y);

        if (player.steeringArea.Contains(touchPos))
        {
            steering = true;
            PlayerCar_Script.isSteering = true;

            // Unsigned angle, 0 to 180, between Vector2.up and the pivot-to-touch vector; a touch
            // level with the pivot on either side gives 90.
            player.wheelTempAngle = Vector2.Angle(Vector2.up, touchPos - player.pivot);
            // Only the first finger to claim the wheel records its id; later fingers leave it
            // alone.
            if (PlayerCar_Script.fingureIdStairing == -1)
                PlayerCar_Script.fingureIdStairing = touch.fingerId;
        }

        // The parking flag flips each time a touch begins on the toggle, unless the game is
        // paused, crashed or the level is completed.
        if ((player.tglbtnParkingRect.Contains(touchPos)) && (!PlayerCar_Script.ISPaused) && (!PlayerCar_Script.IS_CRASHED) && (!PlayerCar_Script.IS_Level_Completed))
        {
            gearChanged = true;
            if (PlayerCar_Script.isParkingGear == true)
            {
                PlayerCar_Script.isParkingGear = false;
            }
            else
            {
                PlayerCar_Script.isParkingGear = true;
            }

            if (PlayerCar_Script.fingureIdToggle == -1)
                PlayerCar_Script.fingureIdToggle = touch.fingerId;
        }

        if (player.btnForwardRect.Contains(touchPos))
        {
            player.ForwardButtonPressed = true;
            // The parking flag decides direction: true drives forward, false backward, so the one
            // button serves both.
            if (PlayerCar_Script.isParkingGear == true)
            {
                moveForward = true;
            }
            else
            {
                moveBackward = true;
            }
            if (PlayerCar_Script.fingureIdRace == -1)
                PlayerCar_Script.fingureIdRace = touch.fingerId;
        }

        if (player.btnBrakeRect.Contains(touchPos))
        {
            brake = true;
            player.BrakeButtonPressed = true;

            if (PlayerCar_Script.fingureIdBreak == -1)
                PlayerCar_Script.fingureIdBreak = touch.fingerId;
        }
        else if (PlayerCar_Script.fingureIdBreak == -1)
        {
            // A touch outside the brake releases the brake button only while no finger holds the
            // brake id.
            player.BrakeButtonPressed = false;
        }
    }

    public virtual void Update(Touch touch)
    {
        TouchTracker.touch = touch;
        isDirty = true;
        totalTime += Time.deltaTime;
        if (steering)
            player.touchPosition = touch.position;
        if (moveForward)
        {
            // Nothing in this class sets yAxis back, so the last value stays on the player after
            // the flags clear.
            player.yAxis = 0.9f;
        }
        if (moveBackward)
        {
            player.yAxis = -0.9f;
        }
    }


    public virtual void Clean()
    {
        isDirty = false;
    }
    public virtual void resetSteering()
    {
        if (steering)
        {
            steering = false;
            PlayerCar_Script.isSteering = false;
            PlayerCar_Script.fingureIdStairing = -1;
        }
    }
    public virtual void resetForward()
    {
        if (moveForward)
        {
            moveForward = false;
            player.ForwardButtonPressed = false;
        }
        else if (moveBackward)
        {
            moveBackward = false;
            player.ForwardButtonPressed = false;
        }
        // The race finger id is released even when neither flag was set.
        PlayerCar_Script.fingureIdRace = -1;
    }
    public virtual void resetBreak()
    {
        // brake is static, so any tracker reaching here clears the shared flag and the brake id.
        if (brake)
        {
            brake = false;
            PlayerCar_Script.fingureIdBreak = -1;
        }
    }
    /// <summary>
    /// Clears the flags and button state but leaves the static finger ids, which the reset methods
    /// release.
    /// </summary>
    public virtual void End()
    {
        if (steering)
        {
            steering = false;
            PlayerCar_Script.isSteering = false;
        }
        if (moveForward)
        {
            moveForward = false;
            player.ForwardButtonPressed = false;
        }
        if (moveBackward)
        {
            moveBackward = false;
            player.ForwardButtonPressed = false;
        }

        if (brake)
            brake = false;


        Vector2 distance = touch.position - firstTouch.position;
        distance /= totalTime;
    }
}
