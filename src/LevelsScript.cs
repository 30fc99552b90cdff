/*
 * Draws the level picker as a three-by-three grid with Unity's immediate-mode GUI and starts the
 * chosen level. Start caches the screen size, loads textures into the Inspector-assigned styles,
 * prepares the click sound and reads saved progress into highest_level_achieved. Each OnGUI pass
 * draws the background, header and Back button, then lets LevelsWithLocks draw every tile as
 * either a clickable button or a locked box. Once a level is picked, the pass also overlays the
 * loading texture. Picking a level writes its number to PlayerCar_Script.mCurrentLevel before
 * loading the "main-sceen" scene.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelsScript : MonoBehaviour
{
    /// <summary>
    /// Screen size in pixels, read only in Start; every rectangle is a fraction of these, so a
    /// resolution change after Start is not picked up.
    /// </summary>
    private int w;
    private int h;
    /// <summary>
    /// Highest unlocked level, kept in a static so it outlives this object. Level n is a button
    /// when this is at least n; with 3, levels 1 to 3 are playable and 4 to 9 show a lock.
    /// </summary>
    public static int highest_level_achieved;
    public GUIStyle mLevelBgStyle;
    public GUIStyle mLevelsHeaderStyle;
    public GUIStyle mLevel1Style;
    public GUIStyle mLevel2Style;
    public GUIStyle mLevel3Style;
    public GUIStyle mLevel4Style;
    public GUIStyle mLevel5Style;
    public GUIStyle mLevel6Style;
    public GUIStyle mLevel7Style;
    public GUIStyle mLevel8Style;
    public GUIStyle mLevel9Style;
    public GUIStyle mBackButtonStyle;
    public GUIStyle mLockStyle;
    public GUIStyle mLockLevelStyle;
    /// <summary>
    /// Taken from this GameObject in Start, so the object must carry an AudioSource, or the next
    /// access to it throws; every button press plays its click.
    /// </summary>
    private AudioSource audioSource;
    private Texture2D mLoading;
    /// <summary>
    /// Set when a level tile is clicked and never cleared in this class; while true, OnGUI draws
    /// the loading texture near the bottom of the screen.
    /// </summary>
    private bool isLoading;
    /// <summary>
    /// Tile and lock sizes as fractions of screen width and height; on a 1000×600 screen a tile is
    /// 160×90 pixels and a lock 60×36.
    /// </summary>
    private float mLevelWidth = 0.16f;
    private float mLevelHeight = 0.15f;
    private float mLockWidth = 0.06f;
    private float mLockHeight = 0.06f;

    public virtual void Start()
    {
        w = Screen.width;
        h = Screen.height;
        isLoading = false;
        mLevelBgStyle.normal.background = Resources.Load<Texture2D>("levels-bg");
        mLevelsHeaderStyle.normal.background = Resources.Load<Texture2D>("levels-header");
        mLoading = Resources.Load<Texture2D>("LOADING");
        mLevel1Style.normal.background = Resources.Load<Texture2D>("menu_button_normal");
        mLevel1Style.hover.background = Resources.Load<Texture2D>("menu_button_hover");
        mLevel1Style.fontSize = 30;
        mLevel1Style.fontStyle = FontStyle.Bold;
        mLevel1Style.alignment = TextAnchor.MiddleCenter;
        mLockLevelStyle.normal.background = Resources.Load<Texture2D>("lock-level");
        mLockLevelStyle.fontSize = 30;
        mLockLevelStyle.fontStyle = FontStyle.Bold;
        mLockLevelStyle.alignment = TextAnchor.MiddleCenter;
        mLockStyle.normal.background = Resources.Load<Texture2D>("lock");
        audioSource = transform.gameObject.GetComponent<AudioSource>();
        // The clip is loaded by name from a Resources folder, and loop is off so each Play gives a
        // single click.
        audioSource.clip = Resources.Load("menu_click") as AudioClip;
        audioSource.loop = false;
        // Reads saved progress here so the first OnGUI pass already knows which tiles to lock.
        getHightestLevel();
    }

    /// <summary>
    /// GetInt returns 0 when the key was never saved, so a first run stores 1 and reads it back; a
    /// saved value above 0 is used as it is.
    /// </summary>
    public virtual void getHightestLevel()
    {
        highest_level_achieved = PlayerPrefs.GetInt("HighestLevelAchieved");
        if (highest_level_achieved == 0)
            PlayerPrefs.SetInt("HighestLevelAchieved", 1);
        highest_level_achieved = PlayerPrefs.GetInt("HighestLevelAchieved");
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Columns sit at 19%, 42% and 65% of the width and rows at 24%, 43% and 62% of the height.
    /// Level 1 is always a button. Each of levels 2 to 9 is compared with highest_level_achieved
    /// and drawn either as a button in mLevel1Style or as a box in mLockLevelStyle with a lock
    /// icon.
    /// </summary>
    public virtual void LevelsWithLocks()
    {
        if (GUI.Button(new Rect(w * 0.19f, h * 0.24f, w * mLevelWidth, h * mLevelHeight), "1", mLevel1Style))
        {
            isLoading = true;
            audioSource.Play();
            // Set before LoadLevel so the static value is already in place when the driving scene
            // starts.
            PlayerCar_Script.mCurrentLevel = 1;
            Application.LoadLevel("main-sceen");
        }

        if (highest_level_achieved < 2)
        {
            GUI.Box(new Rect(w * 0.42f, h * 0.24f, w * mLevelWidth, h * mLevelHeight), "2", mLockLevelStyle);
            // The lock is offset 9% of width and height from the tile's corner. With 1000×600 the
            // tile spans x 420–580, y 144–234 and the lock x 510–570, y 198–234, ending flush with
            // the tile's bottom edge.
            GUI.Box(new Rect(w * 0.51f, h * 0.33f, w * mLockWidth, h * mLockHeight), string.Empty, mLockStyle);
        }
        else if (GUI.Button(new Rect(w * 0.42f, h * 0.24f, w * mLevelWidth, h * mLevelHeight), "2", mLevel1Style) && highest_level_achieved >= 2)
        {
            isLoading = true;
            audioSource.Play();
            PlayerCar_Script.mCurrentLevel = 2;
            Application.LoadLevel("main-sceen");
        }

        if (highest_level_achieved < 3)
        {
            GUI.Box(new Rect(w * 0.65f, h * 0.24f, w * mLevelWidth, h * mLevelHeight), "3", mLockLevelStyle);
            GUI.Box(new Rect(w * 0.74f, h * 0.33f, w * mLockWidth, h * mLockHeight), string.Empty, mLockStyle);
        }
        else if (GUI.Button(new Rect(w * 0.65f, h * 0.24f, w * mLevelWidth, h * mLevelHeight), "3", mLevel1Style) && highest_level_achieved >= 3)
        {
            isLoading = true;
            audioSource.Play();
            PlayerCar_Script.mCurrentLevel = 3;
            Application.LoadLevel("main-sceen");
        }

        if (highest_level_achieved < 4)
        {
            GUI.Box(new Rect(w * 0.19f, h * 0.43f, w * mLevelWidth, h * mLevelHeight), "4", mLockLevelStyle);
            GUI.Box(new Rect(w * 0.28f, h * 0.52f, w * mLockWidth, h * mLockHeight), string.Empty, mLockStyle);
        }
        else if (GUI.Button(new Rect(w * 0.19f, h * 0.43f, w * mLevelWidth, h * mLevelHeight), "4", mLevel1Style) && highest_level_achieved >= 4)
        {
            isLoading = true;
            audioSource.Play();
            PlayerCar_Script.mCurrentLevel = 4;
            Application.LoadLevel("main-sceen");
        }

        if (highest_level_achieved < 5)
        {
            GUI.Box(new Rect(w * 0.42f, h * 0.43f, w * mLevelWidth, h * mLevelHeight), "5", mLockLevelStyle);
            GUI.Box(new Rect(w * 0.51f, h * 0.52f, w * mLockWidth, h * mLockHeight), string.Empty, mLockStyle);
        }
        else if (GUI.Button(new Rect(w * 0.42f, h * 0.43f, w * mLevelWidth, h * mLevelHeight), "5", mLevel1Style) && highest_level_achieved >= 5)
        {
            isLoading = true;
            audioSource.Play();
            PlayerCar_Script.mCurrentLevel = 5;
            Application.LoadLevel("main-sceen");
        }

        if (highest_level_achieved < 6)
        {
            GUI.Box(new Rect(w * 0.65f, h * 0.43f, w * mLevelWidth, h * mLevelHeight), "6", mLockLevelStyle);
            GUI.Box(new Rect(w * 0.74f, h * 0.52f, w * mLockWidth, h * mLockHeight), string.Empty, mLockStyle);
        }
        else if (GUI.Button(new Rect(w * 0.65f, h * 0.43f, w * mLevelWidth, h * mLevelHeight), "6", mLevel1Style) && highest_level_achieved >= 6)
        {
            isLoading = true;
            audioSource.Play();
            PlayerCar_Script.mCurrentLevel = 6;
            Application.LoadLevel("main-sceen");
        }

        if (highest_level_achieved < 7)
        {
            GUI.Box(new Rect(w * 0.19f, h * 0.62f, w * mLevelWidth, h * mLevelHeight), "7", mLockLevelStyle);
            GUI.Box(new Rect(w * 0.28f, h * 0.71f, w * mLockWidth, h * mLockHeight), string.Empty, mLockStyle);
        }
        else if (GUI.Button(new Rect(w * 0.19f, h * 0.62f, w * mLevelWidth, h * mLevelHeight), "7", mLevel1Style) && highest_level_achieved >= 7)
        {
            isLoading = true;
            audioSource.Play();
            PlayerCar_Script.mCurrentLevel = 7;
            Application.LoadLevel("main-sceen");
        }

        if (highest_level_achieved < 8)
        {
            GUI.Box(new Rect(w * 0.42f, h * 0.62f, w * mLevelWidth, h * mLevelHeight), "8", mLockLevelStyle);
            GUI.Button(new Rect(w * 0.51f, h * 0.71f, w * mLockWidth, h * mLockHeight), string.Empty, mLockStyle);
        }
        else if (GUI.Button(new Rect(w * 0.42f, h * 0.62f, w * mLevelWidth, h * mLevelHeight), "8", mLevel1Style) && highest_level_achieved >= 8)
        {
            isLoading = true;
            audioSource.Play();
            PlayerCar_Script.mCurrentLevel = 8;
            Application.LoadLevel("main-sceen");
        }

        if (highest_level_achieved < 9)
        {
            GUI.Box(new Rect(w * 0.65f, h * 0.62f, w * mLevelWidth, h * mLevelHeight), "9", mLockLevelStyle);
            GUI.Button(new Rect(w * 0.74f, h * 0.71f, w * mLockWidth, h * mLockHeight), string.Empty, mLockStyle);
        }
        else if (GUI.Button(new Rect(w * 0.65f, h * 0.62f, w * mLevelWidth, h * mLevelHeight), "9", mLevel1Style) && highest_level_achieved >= 9)
        {
            isLoading = true;
            audioSource.Play();
            PlayerCar_Script.mCurrentLevel = 9;
            Application.LoadLevel("main-sceen");
        }
    }

    /// <summary>
    /// Draw order sets stacking: the full-screen background first, then the header, Back, the tile
    /// grid and finally the loading texture, so later items appear on top.
    /// </summary>
    public virtual void OnGUI()
    {
        GUI.Box(new Rect(0, 0, w, h), string.Empty, mLevelBgStyle);
        GUI.Box(new Rect(w * 0.35f, h * 0.015f, w * 0.3f, h * 0.09f), string.Empty, mLevelsHeaderStyle);
        // Back reuses the level tile style and returns to the main menu; stored progress is left
        // unchanged.
        if (GUI.Button(new Rect(w * 0.07f, h * 0.88f, w * 0.16f, h * 0.12f), "Back", mLevel1Style))
        {
            audioSource.Play();
            Application.LoadLevel("main-menu");
        }

        LevelsWithLocks();
        // Checked after LevelsWithLocks, so a click in this same pass already shows the loading
        // texture.
        if (isLoading)
            GUI.DrawTexture(new Rect(w * 0.4f, h * 0.87f, w * 0.3f, h * 0.08f), mLoading);
    }
}
