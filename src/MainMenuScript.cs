/*
 * Shows the main menu with Unity's immediate-mode GUI and routes each button to another scene or
 * an outside action. Start caches the screen size, styles the buttons and exit dialog, and takes
 * the click sound from this GameObject's AudioSource. Update toggles IsExit on each Escape press.
 * After drawing the menu, OnGUI draws the exit dialog on top while IsExit is set; its Yes quits
 * the application and No clears the flag. Every button plays the click before acting.
 */
using System;
using UnityEngine;

[Serializable]
public class MainMenuScript : MonoBehaviour
{
    private int w;
    private int h;
    /// <summary>
    /// Starts true and is cleared by the first Start; being static, it keeps that value when the
    /// menu scene is loaded again.
    /// </summary>
    public static bool isMenuAds = true;
    public GUIStyle mMenuBgStyle;
    public GUIStyle mMenuContainerStyle;
    public GUIStyle mPlayMenuStyle;
    public GUIStyle mVehicleMenuStyle;
    public GUIStyle mAboutMenuStyle;
    public GUIStyle mRateMenuStyle;
    public GUIStyle mExitTextStyle;
    public Texture2D ExitDialogBg;
    public Rect ExitDialogRect;
    public Texture2D ExitDialogTexture;
    /// <summary>
    /// True while the exit dialog is shown; Escape in Update toggles it and No clears it.
    /// </summary>
    private bool IsExit;
    /// <summary>
    /// Taken from this GameObject in Start, so an AudioSource must be attached; its clip is the
    /// menu click.
    /// </summary>
    private AudioSource audioSource;
    private float mMenuButtonWidth = 0.2f;
    private float mMenutButtonHeight = 0.12f;
    private float mMenuContainerHeight = 0.69f;
    private float mMenuContainerWidth = 0.28f;

    public virtual void Start()
    {
        if (isMenuAds)
            isMenuAds = false;
        w = Screen.width;
        h = Screen.height;
        IsExit = false;
        mMenuBgStyle.normal.background = Resources.Load<Texture2D>("bg_main_menu");
        ExitDialogTexture = Resources.Load<Texture2D>("lc-bg");
        mPlayMenuStyle.normal.background = Resources.Load<Texture2D>("menu_button_normal");
        mPlayMenuStyle.hover.background = Resources.Load<Texture2D>("menu_button_hover");
        mPlayMenuStyle.fontSize = 17;
        mPlayMenuStyle.fontStyle = FontStyle.Bold;
        mPlayMenuStyle.alignment = TextAnchor.MiddleCenter;
        mVehicleMenuStyle.normal.background = Resources.Load<Texture2D>("menu_button_normal");
        mVehicleMenuStyle.hover.background = Resources.Load<Texture2D>("menu_button_hover");
        mVehicleMenuStyle.fontSize = 17;
        mVehicleMenuStyle.alignment = TextAnchor.MiddleCenter;
        mVehicleMenuStyle.fontStyle = FontStyle.Bold;
        mAboutMenuStyle.normal.background = Resources.Load<Texture2D>("menu_button_normal");
        mAboutMenuStyle.hover.background = Resources.Load<Texture2D>("menu_button_hover");
        mAboutMenuStyle.fontSize = 17;
        mAboutMenuStyle.fontStyle = FontStyle.Bold;
        mAboutMenuStyle.alignment = TextAnchor.MiddleCenter;
        mRateMenuStyle.normal.background = Resources.Load<Texture2D>("menu_button_normal");
        mRateMenuStyle.hover.background = Resources.Load<Texture2D>("menu_button_hover");
        mRateMenuStyle.fontSize = 17;
        mRateMenuStyle.fontStyle = FontStyle.Bold;
        mRateMenuStyle.alignment = TextAnchor.MiddleCenter;
        // Overwrites any Inspector value with the middle 60% of the screen; with 1000×600 it is x
        // 200, y 120, size 600×360.
        ExitDialogRect = new Rect(0.2f * w, h * 0.2f, 0.6f * w, 0.6f * h);
        mExitTextStyle.normal.background = Resources.Load<Texture2D>("lc_score_bar");
        mExitTextStyle.fontSize = 35;
        mExitTextStyle.normal.textColor = Color.white;
        mExitTextStyle.alignment = TextAnchor.MiddleCenter;
        audioSource = transform.gameObject.GetComponent<AudioSource>();
        audioSource.clip = Resources.Load("menu_click") as AudioClip;
    }

    /// <summary>
    /// Responds to a failed module event by requesting a display ad through loadDisplayAd.
    /// </summary>
    public virtual void onModuleFailedEvent()
    {
        loadDisplayAd();
    }

    public virtual void loadDisplayAd()
    {
        AdService.RequestDisplayAd();
    }

    public virtual void Update()
    {
        // GetKeyDown is true only in the frame the key goes down, so one press flips the dialog
        // once: a press opens it and the next press closes it.
        if (Input.GetKeyDown(KeyCode.Escape))
            if (IsExit)
                IsExit = false;
            else
                IsExit = true;
    }

    public virtual void OnGUI()
    {
        GUI.Box(new Rect(0, 0, w, h), string.Empty, mMenuBgStyle);
        if (GUI.Button(new Rect(w * 0.12f, h * 0.15f, w * mMenuButtonWidth, h * mMenutButtonHeight), "Play", mPlayMenuStyle))
        {
            audioSource.Play();
            Application.LoadLevel("levels-sceen");
        }

        // Opens the vehicle picker, whose choice is kept in Vechicle_Selection.vehicle_index.
        if (GUI.Button(new Rect(w * 0.12f, h * 0.3f, w * mMenuButtonWidth, h * mMenutButtonHeight), "Vehicles", mVehicleMenuStyle))
        {
            audioSource.Play();
            Application.LoadLevel("vehicle-selection");
        }

        // Opens an external store search through Application.OpenURL; the menu scene stays loaded.
        if (GUI.Button(new Rect(w * 0.12f, h * 0.45f, w * mMenuButtonWidth, h * mMenutButtonHeight), "More Games", mVehicleMenuStyle))
        {
            audioSource.Play();
            Application.OpenURL("https://play.google.com/store/search?q=examplegames&c=apps");
        }

        if (GUI.Button(new Rect(w * 0.12f, h * 0.6f, w * mMenuButtonWidth, h * mMenutButtonHeight), "Share", mVehicleMenuStyle))
            audioSource.Play();
        // Drawn last so the dialog covers the menu buttons drawn earlier in the same pass.
        if (IsExit)
            showExitDialog();
    }

    /// <summary>
    /// The text bar spans the dialog's width at 40% of the height. The two buttons, each 10% by
    /// 10%, sit at 60% of the height, Yes at 36% and No at 51% of the width. With 1000×600 they
    /// span y 360–420, inside the dialog, which ends at 480.
    /// </summary>
    public virtual void showExitDialog()
    {
        GUI.DrawTexture(ExitDialogRect, ExitDialogTexture);
        GUI.Box(new Rect(0.2f * w, h * 0.4f, 0.6f * w, 0.15f * h), "Are You Want to Exit ?", mExitTextStyle);
        if (GUI.Button(new Rect(w * 0.36f, h * 0.6f, w * 0.1f, h * 0.1f), "Yes", mPlayMenuStyle))
        {
            audioSource.Play();
            // Application.Quit is ignored when running in the editor.
            Application.Quit();
        }

        if (GUI.Button(new Rect(w * 0.51f, h * 0.6f, w * 0.1f, h * 0.1f), "No", mPlayMenuStyle))
        {
            audioSource.Play();
            // Only hides the dialog; the menu stays as it was.
            IsExit = false;
        }
    }
}
