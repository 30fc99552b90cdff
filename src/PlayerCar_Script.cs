using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Vehicle controller. It keeps one TouchTracker per finger, drives the vehicle's wheels from the
/// steering wheel, forward, brake and gear controls once the countdown says Go, and ends the level
/// at the parking spot or on a crash.
/// </summary>
[Serializable]
public class PlayerCar_Script : MonoBehaviour
{
    public static int mCurrentLevel;
    public static bool isGo;
    public static bool isSteering;
    /// <summary>
    /// True is drive and false is reverse, as TouchTracker reads it.
    /// </summary>
    public static bool isParkingGear;
    public static bool ISPaused;
    public static bool IS_CRASHED;
    public static bool IS_Level_Completed;
    /// <summary>
    /// The finger that holds each control, or -1 while the control is free.
    /// </summary>
    public static int fingureIdStairing = -1;
    public static int fingureIdToggle = -1;
    public static int fingureIdRace = -1;
    public static int fingureIdBreak = -1;
    public Rect steeringArea;
    public Rect tglbtnParkingRect;
    public Rect btnForwardRect;
    public Rect btnBrakeRect;
    public Vector2 pivot;
    public Vector2 touchPosition;
    public float wheelTempAngle;
    public float yAxis;
    public bool ForwardButtonPressed;
    public bool BrakeButtonPressed;
    public WheelCollider[] frontWheels;
    public WheelCollider[] rearWheels;
    public float maxMotorTorque = 400f;
    public float maxBrakeTorque = 1000f;
    public float maxSteerAngle = 35f;
    private Dictionary<int, TouchTracker> trackers = new Dictionary<int, TouchTracker>();
    private int w;
    private int h;

    public virtual void Start()
    {
        w = Screen.width;
        h = Screen.height;
        isGo = false;
        isSteering = false;
        isParkingGear = true;
        IS_CRASHED = false;
        IS_Level_Completed = false;
        fingureIdStairing = fingureIdToggle = fingureIdRace = fingureIdBreak = -1;
        steeringArea = new Rect(w * 0.03f, h * 0.5f, h * 0.45f, h * 0.45f);
        pivot = new Vector2(steeringArea.x + steeringArea.width / 2, steeringArea.y + steeringArea.height / 2);
        tglbtnParkingRect = new Rect(w * 0.58f, h * 0.8f, w * 0.08f, h * 0.15f);
        btnBrakeRect = new Rect(w * 0.7f, h * 0.7f, w * 0.12f, h * 0.25f);
        btnForwardRect = new Rect(w * 0.85f, h * 0.7f, w * 0.12f, h * 0.25f);
    }

    public virtual void Update()
    {
        foreach (TouchTracker tracker in trackers.Values)
            tracker.Clean();
        foreach (Touch touch in Input.touches)
        {
            if (trackers.ContainsKey(touch.fingerId))
                trackers[touch.fingerId].Update(touch);
            else
                trackers[touch.fingerId] = new TouchTracker(touch, transform);
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                trackers[touch.fingerId].Clean();
        }

        foreach (TouchTracker tracker in new List<TouchTracker>(trackers.Values))
            if (!tracker.isDirty)
                releaseFinger(tracker);

        Drive();
    }

    /// <summary>
    /// Frees just the controls that the lifted finger claimed, so other fingers keep theirs.
    /// </summary>
    public virtual void releaseFinger(TouchTracker tracker)
    {
        if (fingureIdStairing == tracker.fingerId)
            tracker.resetSteering();
        if (fingureIdRace == tracker.fingerId)
            tracker.resetForward();
        if (fingureIdBreak == tracker.fingerId)
            tracker.resetBreak();
        if (fingureIdToggle == tracker.fingerId)
            fingureIdToggle = -1;
        trackers.Remove(tracker.fingerId);
    }

    public virtual void Drive()
    {
        bool canDrive = isGo && !ISPaused && !IS_CRASHED && !IS_Level_Completed;
        float brakeTorque = (canDrive && !TouchTracker.brake) ? 0f : maxBrakeTorque;
        float steerAngle = isSteering ? Mathf.Clamp(steeringTurn(), -maxSteerAngle, maxSteerAngle) : 0f;
        foreach (WheelCollider wheel in frontWheels)
        {
            wheel.steerAngle = steerAngle;
            wheel.brakeTorque = brakeTorque;
        }
        foreach (WheelCollider wheel in rearWheels)
        {
            wheel.motorTorque = (canDrive && ForwardButtonPressed) ? yAxis * maxMotorTorque : 0f;
            wheel.brakeTorque = brakeTorque;
        }
    }

    /// <summary>
    /// Degrees the finger has turned round pivot since it took hold, clockwise positive. Angles
    /// are measured from Vector2.up as TouchTracker.Begin measures wheelTempAngle; in GUI
    /// coordinates that angle grows clockwise left of pivot and counter-clockwise right of it.
    /// </summary>
    public virtual float steeringTurn()
    {
        TouchTracker holder;
        if (!trackers.TryGetValue(fingureIdStairing, out holder))
            return 0f;
        float start = holder.touchPos.x < pivot.x ? wheelTempAngle : -wheelTempAngle;
        Vector2 offset = new Vector2(touchPosition.x, Screen.height - touchPosition.y) - pivot;
        float now = offset.x < 0 ? Vector2.Angle(Vector2.up, offset) : -Vector2.Angle(Vector2.up, offset);
        return Mathf.Repeat(now - start + 180f, 360f) - 180f;
    }

    public virtual void OnGUI()
    {
        GUI.Box(steeringArea, "Steering");
        GUI.Box(tglbtnParkingRect, isParkingGear ? "D" : "R");
        GUI.Box(btnBrakeRect, "Brake");
        GUI.Box(btnForwardRect, "Forward");
        if (IS_Level_Completed || IS_CRASHED)
        {
            GUI.Box(new Rect(w * 0.3f, h * 0.25f, w * 0.4f, h * 0.2f), IS_Level_Completed ? "Level Completed" : "Crashed");
            if (GUI.Button(new Rect(w * 0.4f, h * 0.5f, w * 0.2f, h * 0.12f), "Levels"))
                Application.LoadLevel("levels-sceen");
        }
    }

    /// <summary>
    /// The parking spot is tagged Finish. Reaching it unlocks the next level, and a replay of a
    /// lower level never locks one again.
    /// </summary>
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag != "Finish")
            return;
        IS_Level_Completed = true;
        if (PlayerPrefs.GetInt("HighestLevelAchieved") < mCurrentLevel + 1)
            PlayerPrefs.SetInt("HighestLevelAchieved", mCurrentLevel + 1);
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        IS_CRASHED = true;
    }
}
