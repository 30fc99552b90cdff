using System;
using UnityEngine;

/// <summary>
/// Vehicle picker screen. It stores the chosen vehicle in Vechicle_Selection.vehicle_index, which
/// SmoothFollow reads to pick the vehicle to drive, and then moves on to the level picker.
/// </summary>
[Serializable]
public class CarSelection : MonoBehaviour
{
    private int w;
    private int h;
    /// <summary>
    /// The last choice made on this screen, 1 to 3, the same number as Vechicle_Selection.vehicle_index:
    /// 1 vego, 2 the armed buggy (GunTruck), 3 DosserTruck. It stays 1 until a choice is made.
    /// </summary>
    public static int Vehicle_Index = 1;
    public GUIStyle mCarsSelectionBgStyle;
    public GUIStyle mVehiclesHeaderStyle;
    public GUIStyle mArmedVegoStyle;
    public GUIStyle mArmedBuggyStyle;
    public GUIStyle mArmedTruckStyle;
    public GUIStyle mBackButtonStyle;
    private float mVehicleWidth = 0.3f;
    private float mVehicleHeight = 0.3f;

    public virtual void Start()
    {
        // The screen size is read once here, so a resolution change after Start is not reflected
        // in the layout.
        w = Screen.width;
        h = Screen.height;
        mCarsSelectionBgStyle.normal.background = Resources.Load<Texture2D>("menu-bg");
        mVehiclesHeaderStyle.normal.background = Resources.Load<Texture2D>("levels-header");
        mArmedVegoStyle.normal.background = Resources.Load<Texture2D>("vego");
        mArmedVegoStyle.hover.background = Resources.Load<Texture2D>("vego");
        mArmedBuggyStyle.normal.background = Resources.Load<Texture2D>("Buggy");
        mArmedBuggyStyle.hover.background = Resources.Load<Texture2D>("Buggy");
        mArmedTruckStyle.normal.background = Resources.Load<Texture2D>("DosserTruck");
        mArmedTruckStyle.hover.background = Resources.Load<Texture2D>("DosserTruck");
        mBackButtonStyle.normal.background = Resources.Load<Texture2D>("back-button-normal-bg");
        mBackButtonStyle.hover.background = Resources.Load<Texture2D>("back-button-hover-bg");
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// All rects are fractions of the screen size, so the layout scales with resolution. On a
    /// 1280x720 screen the first vehicle button sits at (153.6, 129.6) and is 384x216.
    /// </summary>
    public virtual void OnGUI()
    {
        GUI.Box(new Rect(0, 0, w, h), string.Empty, mCarsSelectionBgStyle);
        GUI.Box(new Rect(w * 0.35f, h * 0.015f, w * 0.3f, h * 0.09f), string.Empty, mVehiclesHeaderStyle);
        if (GUI.Button(new Rect(w * 0.12f, h * 0.18f, w * mVehicleWidth, h * mVehicleHeight), string.Empty, mArmedVegoStyle))
        {
            Application.LoadLevel("levels-sceen");
            Vechicle_Selection.vehicle_index = Vehicle_Index = 1;
        }

        if (GUI.Button(new Rect(w * 0.6f, h * 0.18f, w * mVehicleWidth, h * mVehicleHeight), string.Empty, mArmedBuggyStyle))
        {
            Application.LoadLevel("levels-sceen");
            Vechicle_Selection.vehicle_index = Vehicle_Index = 2;
        }

        if (GUI.Button(new Rect(w * 0.35f, h * 0.56f, w * mVehicleWidth, h * mVehicleHeight), string.Empty, mArmedTruckStyle))
        {
            Application.LoadLevel("levels-sceen");
            Vechicle_Selection.vehicle_index = Vehicle_Index = 3;
        }

        // Returns to the main menu without changing the choice.
        if (GUI.Button(new Rect(w * 0.12f, h * 0.88f, w * 0.2f, h * 0.1f), "Back", mBackButtonStyle))
            Application.LoadLevel("main-menu");
    }
}
