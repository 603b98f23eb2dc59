/*
 * Drives every menu and in-level overlay screen of the game through Unity's immediate-mode GUI.
 * This covers the main menu, the mode, level and plane choice, the pause briefing and the
 * end-of-mission screens. OnGUI picks one drawing method from the static menuState, and under
 * extras it also uses extraState, highScore and colorState. Buttons only reassign these fields, so
 * the new screen appears on the next GUI pass. Start must run first, because it sizes every button
 * from the screen and loads the saved colors and toggles. levelToLoad carries the chosen scene
 * into CoCGameState.loadNewLevel, and prevState holds where Back and No return.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {

    /// <summary>
    /// Screen that buyNow's No, the quality and calibration Back buttons, Options' Back and
    /// PleaseWait return menuState to. Only some routes into those screens set it, so it can still
    /// hold a value left by an earlier screen. For example, HighScore's locked buttons open buyNow
    /// without setting it and rely on the extras value stored when High Score was chosen.
    /// </summary>
    private MenuState prevState;

    /// <summary>
    /// Static, so it keeps the chosen mode across scene loads. It starts as GameMode.none, the
    /// enum's first value, until GameModes or the Practice button sets it. OnGUI uses it to pick
    /// the level list and PlaneSelect's Back uses it to pick a return screen. MissionComplete and
    /// GameOverGUI use it to decide what to draw at all.
    /// </summary>
    public static GameMode gameMode;
    /// <summary>
    /// Sub-screen shown while menuState is extras; ExtrasMenu.none shows the Extras list itself.
    /// Being public and serialized, its start value may also come from the Inspector.
    /// </summary>
    public ExtrasMenu extraState;
    public ColorState colorState;
    public HighScoreState highScore;

    /// <summary>
    /// Filled once in Start from the screen size. menuButtonL holds two column left edges,
    /// menuButtonT four row tops for menu screens, and levelButtonT five row tops for level lists
    /// and score tables. On an 800x480 screen the columns start at 104 and 400 with width 296. Menu
    /// rows start at 48, 144, 240 and 336 with height 72. Level rows step by 72, so level buttons
    /// touch with no gap. None of these are recomputed if the screen size changes later.
    /// </summary>
    private float[] menuButtonL;
    private float[] menuButtonT;
    private float[] levelButtonT;
    private float menuButtonW;
    private float menuButtonH;

    /// <summary>
    /// Plane row: six columns, each one sixth of the width, with planeButtonL holding their left
    /// edges; at 800 px wide each column is about 133 px. planeButtonT places a second row of the
    /// same height for Back and Start Mission.
    /// </summary>
    private float[] planeButtonL;
    private float planeButtonT;
    private float planeButtonW;
    private float planeButtonH;

    /// <summary>
    /// psButtonT is the top of the plane button row at 10% of the height. The swipe hints are 20%
    /// wide and 10% high at 70% of the height. swipeLabelX pins the right-pointing hint to the
    /// right edge, while the left-pointing hint is drawn at x 0.
    /// </summary>
    private float psButtonT;
    private float swipeLabelX;
    private float swipeLabelY;
    private float swipeLabelW;
    private float swipeLabelH;

    public Texture2D gameOver1;
    /// <summary>
    /// Index of the tip shown on the game-over screen; 0 means none chosen yet. GameOverGUI picks
    /// one the first time it draws and resets it to 0 when either of its buttons is pressed, so one
    /// tip stays for the whole screen.
    /// </summary>
    private int tips;

    public Font font16;
    public Font font22;
    public Font font28;
    /// <summary>
    /// Chosen in Start by screen size and assigned to GUI.skin at the top of every OnGUI call;
    /// being static, the last chosen font and size are kept across scenes.
    /// </summary>
    public static Font font;
    public static int fontSize;


    private static Object createdLoadingScreen;
    public Object loadingScreenObject;

    public Texture2D background;

    /// <summary>
    /// Survival scores shown by GameOverGUI and set only through EnduranceValues. They are static,
    /// so they hold the last reported values across scene loads.
    /// </summary>
    private static int e_CurrentScore;
    private static int e_HighScore;

    /// <summary>
    /// Credits rebuilds endText and stores it in endCredits[0] on each call. off is shared by two
    /// screens: Credits uses it as the scroll distance in pixels, and PauseMenu uses it as the scan
    /// bar's y position. Credits' Back and the pause Play button reset it to 0. speed scales both
    /// motions.
    /// </summary>
    private string endText;
    public string[] endCredits;
    public float speed = 15;
    public float creditDuration = 80;
    public float off;
    private float timing;

    /// <summary>
    /// Current screen. Because it is static, a MenuManager in a newly loaded scene sees the value
    /// set before the load, which is how the pause briefing and end screens carry over a level
    /// change. none draws nothing.
    /// </summary>
    public static MenuState menuState = MenuState.mainMenu;

    public Texture2D menuBackgroundBlue;
    public Texture2D menuBackgroundGreen;
    public Texture2D menuBackgroundOrange;
    public Texture2D menuBackgroundPurple;
    public Texture2D menuBackgroundRed;
    public Texture2D menuBackgroundTeal;
    public Texture2D menuBackgroundYellow;
    /// <summary>
    /// Background drawn behind most menu screens. Start picks it from the saved menuColor index,
    /// and MenuColorSelection replaces it as soon as a color is chosen.
    /// </summary>
    private Texture2D currentMenuBackground;
    /// <summary>
    /// Content color for menu buttons and labels, read from the saved textColor index in Start,
    /// which overwrites any value set in the Inspector.
    /// </summary>
    public Color textColor;

    /// <summary>
    /// Scene name of the level to start, set by the level lists and Practice and passed to
    /// CoCGameState.loadNewLevel. Update and PauseMenu also switch on it to choose the briefing
    /// text and page count, so it must still name the running level while paused. prevLevel keeps
    /// the name MissionComplete advances from.
    /// </summary>
    public static string levelToLoad;
    private static string prevLevel;
    public AirplaneMeshManager airplane;
    private GameObject enemy;
    public GameObject target;

    public Texture2D objectiveScanBar;
    /// <summary>
    /// When false, locked buttons are drawn grey and lead to the buyNow screen instead of starting
    /// content. Every screen reads it on each draw, so a change takes effect on the next GUI pass.
    /// </summary>
    public static bool isFullVersion = true;
    public static bool aimAssist = true;
    private bool msgSoundPlayed;

    /// <summary>
    /// Play, Main Menu and Restart on the pause screen reset it to 0, so the next briefing opens on
    /// its first page; Options leaves it as it is.
    /// </summary>
    static int briefingPage;
    /// <summary>
    /// Pointer x at the last press on the pause screen; Update subtracts it from the x at release
    /// to measure a swipe.
    /// </summary>
    private float initialMouseX;

    /// <summary>
    /// State for a quality change. wantedQualityLevel is the level picked in ShowQualitySettings,
    /// count tallies PleaseWait calls before the level is applied, and isSet guards that block.
    /// </summary>
    private QualityLevel wantedQualityLevel;
    private int count;
    private bool isSet;

    /// <summary>
    /// Units toggle loaded from the PlayerPrefs key Metric in Start and flipped in Options; static,
    /// so its value holds across scenes.
    /// </summary>
    public static bool metric;


    /// <summary>
    /// Runs before Start. When the saved quality name differs from the current level's enum name,
    /// the saved name selects the level. The saved string is then written back unchanged. Awake
    /// also looks up an AirplaneMeshManager when none is assigned. Finally it restores a time scale
    /// of 1, because PauseMenu sets the global scale to 0 and that value would otherwise carry into
    /// the new scene.
    /// </summary>
    private void Awake()
    {
        // Retrieve quality level from PlayerPrefs.
        string loadedQualityLevel = PlayerPrefs.GetString("QualityLevel");
        // Check if the one stored in Quality Settings differs.
        if (loadedQualityLevel != QualitySettings.currentLevel.ToString())
        {
            // The match is exact and case-sensitive, so only the names that QualityLevel.ToString
            // produces select their level. Any other text, lowercase fast for example, falls to
            // Fantastic.
            switch (loadedQualityLevel)
            {
                case "Fastest":
                    QualitySettings.currentLevel = QualityLevel.Fastest;
                    break;
                case "Fast":
                    QualitySettings.currentLevel = QualityLevel.Fast;
                    break;
                case "Simple":
                    QualitySettings.currentLevel = QualityLevel.Simple;
                    break;
                case "Good":
                    QualitySettings.currentLevel = QualityLevel.Good;
                    break;
                case "Beautiful":
                    QualitySettings.currentLevel = QualityLevel.Beautiful;
                    break;
                case "Fantastic":
                    QualitySettings.currentLevel = QualityLevel.Fantastic;
                    break;
                default:
                    QualitySettings.currentLevel = QualityLevel.Fantastic;
                    break;
            }

            // In the end of the above stated processing set PlayerPrefs to new value
            // of quality level, to save new found setting, which will be
            // loaded next time the game starts.
            PlayerPrefs.SetString("QualityLevel", loadedQualityLevel);
        }

        // FindObjectOfType returns an active AirplaneMeshManager in the scene, or null if there is
        // none. With null, OnGUI skips PlaneSelect in the planeSelection state.
        if (airplane == null)
        {
            airplane = FindObjectOfType(typeof(AirplaneMeshManager)) as AirplaneMeshManager;
        }

        Time.timeScale = 1;
    }

    /// <summary>
    /// Sizes every button from the screen once and loads the saved look and toggles. Every menu
    /// method reads the arrays filled here, so none of them may run before Start. All sizes are
    /// fractions of Screen.width or Screen.height, so the layout scales with the resolution.
    /// </summary>
    void Start()
    {
        this.tips = 0;

        // The longer screen side picks the font regardless of orientation. 800x480 gives 800,
        // which is above 768, so the 28-point font is used. 640x480 gives 640, so the 22-point
        // font. 480x320 gives 480, so the 16-point font.
        int screenSize;
        // Set font size.
        if (Screen.width <= Screen.height)
        {
            screenSize = Screen.height;
        }
        else
        {
            screenSize = Screen.width;
        }

        if (screenSize <= 512)
        {
            font = font16;
            fontSize = 16;
        }
        else if (screenSize <= 768)
        {
            font = font22;
            fontSize = 22;
        }
        else
        {
            font = font28;
            fontSize = 28;
        }

        //set up menu buttons
        menuButtonL = new float[2];
        menuButtonL[0] = Screen.width * 0.13f;
        menuButtonL[1] = Screen.width * 0.5f;
        menuButtonT = new float[4];
        menuButtonT[0] = Screen.height * 0.1f;
        menuButtonT[1] = Screen.height * 0.3f;
        menuButtonT[2] = Screen.height * 0.5f;
        menuButtonT[3] = Screen.height * 0.7f;

        levelButtonT = new float[5];
        levelButtonT[0] = Screen.height * 0.1f;
        levelButtonT[1] = Screen.height * 0.25f;
        levelButtonT[2] = Screen.height * 0.4f;
        levelButtonT[3] = Screen.height * 0.55f;
        levelButtonT[4] = Screen.height * 0.7f;

        menuButtonW = Screen.width * 0.37f;
        menuButtonH = Screen.height * 0.15f;



        //set up plane button
        planeButtonL = new float[6];

        planeButtonL[0] = 0;
        planeButtonL[1] = Screen.width * 0.1667f;
        planeButtonL[2] = Screen.width * 0.3333f;
        planeButtonL[3] = Screen.width * 0.5f;
        planeButtonL[4] = Screen.width * 0.6667f;
        planeButtonL[5] = Screen.width * 0.8333f;

        planeButtonW = Screen.width * 0.1667f;
        planeButtonH = Screen.height * 0.3f;
        // The bottom row sits flush with the bottom edge: at 480 px high it starts at 336. The
        // plane row that psButtonT places above it spans 48 to 192.
        planeButtonT = Screen.height - planeButtonH;

        psButtonT = Screen.height * 0.1f;

        swipeLabelW = Screen.width * 0.2f;
        swipeLabelH = Screen.height * 0.1f;
        swipeLabelX = Screen.width - swipeLabelW;
        swipeLabelY = Screen.height - Screen.height * 0.3f;

        // One slot only. Credits overwrites endCredits[0] on each call, so anything placed here or
        // in the Inspector is replaced.
        endCredits = new string[1];

        // The 0 to 6 indexes match the values MenuColorSelection saves. GetInt returns 0 for a key
        // never written, so a first run gets blue, and any out-of-range value also falls back to
        // blue.
        int tempMenuColor = PlayerPrefs.GetInt("menuColor");
        switch (tempMenuColor)
        {
            case 0:
                currentMenuBackground = menuBackgroundBlue;
                break;
            case 1:
                currentMenuBackground = menuBackgroundGreen;
                break;
            case 2:
                currentMenuBackground = menuBackgroundOrange;
                break;
            case 3:
                currentMenuBackground = menuBackgroundPurple;
                break;
            case 4:
                currentMenuBackground = menuBackgroundRed;
                break;
            case 5:
                currentMenuBackground = menuBackgroundTeal;
                break;
            case 6:
                currentMenuBackground = menuBackgroundYellow;
                break;
            default:
                currentMenuBackground = menuBackgroundBlue;
                break;
        }

        // Same scheme as the menu color, with indexes matching TextColorSelection; missing or
        // unknown values give black.
        int tempText = PlayerPrefs.GetInt("textColor");
        switch (tempText)
        {
            case 0:
                textColor = Color.black;
                break;
            case 1:
                textColor = Color.green;
                break;
            case 2:
                textColor = Color.blue;
                break;
            case 3:
                textColor = Color.red;
                break;
            case 4:
                textColor = Color.white;
                break;
            case 5:
                textColor = Color.magenta;
                break;
            case 6:
                textColor = Color.yellow;
                break;
            default:
                textColor = Color.black;
                break;
        }

        // Metric and AimAssist are stored as 0 or 1, and any nonzero value reads as true. A
        // missing key reads 0, so on a first run aim assist is off even though the field is
        // initialised to true.
        int met = PlayerPrefs.GetInt("Metric");
        if (met == 0)
        {
            metric = false;
        }
        else
        {
            metric = true;
        }

        int assist = PlayerPrefs.GetInt("AimAssist");
        if (assist == 0)
        {
            aimAssist = false;
        }
        else
        {
            aimAssist = true;
        }

        msgSoundPlayed = false;
    }

    /// <summary>
    /// Runs every frame even while PauseMenu holds the time scale at 0, which lets swipes turn
    /// briefing pages on a frozen game. Only the pause state reads input, but the page clamp below
    /// runs in every state.
    /// </summary>
    void Update()
    {
        // The threshold is a percentage of the screen width: on an 800 px wide screen a drag must
        // move more than 80 px. A release 50 px to the left gives swipeValue -50, only 6.25% of
        // the width, so the page does not change.
        float swipeSensitivity = 10f;

        if (menuState == MenuState.pause)
        {
            // A press stores the start x, and a release in a later frame measures the drag. Both
            // use mouse button 0, so each press and release pair changes the page at most once.
            if (Input.GetMouseButtonDown(0))
            {
                initialMouseX = Input.mousePosition.x;
            }
            else if (Input.GetMouseButtonUp(0))
            {
                float swipeValue = Input.mousePosition.x - initialMouseX;

                //Check direction and if swipe passed threshold
                if (swipeValue < 0 && Mathf.Abs(swipeValue) / Screen.width * 100 > swipeSensitivity)
                {
                    Debug.Log("Swipe Left!!");
                    // briefingPage is static and shared with PauseMenu, where it picks the briefing
                    // page from labelText. It is floored at zero here; the upper bound is set per
                    // level by the switch below.
                    briefingPage--;
                    if(briefingPage <= 0)
                    {
                        briefingPage = 0;
                    }
                }
                else if (swipeValue > 0 && Mathf.Abs(swipeValue) / Screen.width * 100 > swipeSensitivity)
                {
                    Debug.Log("Swipe Right!!");
                    // There is no upper limit here. The level switch that follows clamps
                    // briefingPage every frame before OnGUI reads it.
                    briefingPage++;
                }
            }
        }

        // This clamps the page index to the number of briefing pages each level fills in
        // PauseMenu: two pages (0 to 1) for these maps, three (0 to 2) for Map_6 to Map_8, and a
        // single page for every other mode. labelText has three slots, so without the clamp
        // briefingPage could point at an empty or missing page.
        switch (levelToLoad)
        {
            case "Map_1":
            case "Map_2":
            case "Map_3":
            case "Map_4":
            case "Map_5":
            case "Map_9":
                if (briefingPage >= 1)
                {
                    briefingPage = 1;
                }
                break;
            case "Map_6":
            case "Map_7":
            case "Map_8":
                if (briefingPage >= 2)
                {
                    briefingPage = 2;
                }
                break;
            case "Map_Endurance1":
            case "Map_Endurance2":
            case "Map_Endurance3":
            case "Map_Rings_Endur1":
            case "Map_Rings_Endur2":
            case "Map_Rings_Time1":
            case "Map_Rings_Time2":
            case "Map_Rings_Time3":
            case "Map_Rings_Time4":
            case "Map_Rings_Time5":
            case "Map_Rings_Time6":
            case "Map_Rings_Time7":
            case "Map_Practice":
                briefingPage = 0;
                break;
        }
    }

    //Redraws GUI
    void OnGUI()
    {
        GUI.skin.font = font;

        switch (menuState)
        {
            case MenuState.none:
                break;
            case MenuState.pause:
                PauseMenu();
                break;
            case MenuState.levelSelect:
                // GameMode.none matches no case, so the level select state then draws nothing.
                switch (gameMode)
                {
                    case GameMode.campaign:
                        CampaignLevels();
                        break;
                    case GameMode.survival:
                        SurvivalLevels();
                        break;
                    case GameMode.timeTrial:
                        TimeTrialLevels();
                        break;
                    case GameMode.endurance:
                        EnduranceLevels();
                        break;
                }
                break;
            case MenuState.planeSelection:
                // Without an AirplaneMeshManager the plane picker cannot be shown, so the state
                // moves to the screen that PlaneSelect's Back button would choose for the current
                // mode.
                if(airplane != null)
                {
                    PlaneSelect();
                }
                else
                {
                    switch (gameMode)
                    {
                        case GameMode.campaign:
                            menuState = MenuState.difficulty;
                            break;
                        case GameMode.survival:
                        case GameMode.timeTrial:
                        case GameMode.endurance:
                            menuState = MenuState.levelSelect;
                            break;
                    }
                }
                break;
            case MenuState.mainMenu:
                MenuGUI();
                break;
            case MenuState.gameModes:
                GameModes();
                break;
            case MenuState.credits:
                Credits();
                break;
            case MenuState.extras:
                // Inside extras, the sub-state chooses the screen while menuState stays extras
                // throughout. Each sub-screen returns to the list by setting extraState back to
                // none. ePractice draws nothing, since Practice loads its level directly.
                switch (extraState)
                {
                    case ExtrasMenu.none:
                        Extras();
                        break;
                    case ExtrasMenu.ePractice:
                        break;
                    case ExtrasMenu.eHighScore:
                        switch (highScore)
                        {
                            case HighScoreState.none:
                                HighScore();
                                break;
                            case HighScoreState.campaign:
                                ShowCampaingScores();
                                break;
                            case HighScoreState.survival:
                                ShowSurvivalScores();
                                break;
                            case HighScoreState.timeTrial:
                                ShowTimeTrialScores();
                                break;
                            case HighScoreState.endurance:
                                ShowEnduranceScores();
                                break;
                        }
                        break;
                    case ExtrasMenu.eDisplayAirplanes:
                        PlaneSelect();
                        break;
                    case ExtrasMenu.eTips:
                        Tips();
                        break;
                    case ExtrasMenu.eQualitySettings:
                        ShowQualitySettings();
                        break;
                    case ExtrasMenu.eCalibration:
                        Calibrate();
                        break;
                    case ExtrasMenu.eColor:
                        switch (colorState)
                        {
                            case ColorState.none:
                                ColorOptions();
                                break;
                            case ColorState.menu:
                                MenuColorSelection();
                                break;
                            case ColorState.text:
                                TextColorSelection();
                                break;
                        }
                        break;
                }

                break;
            case MenuState.gameOver:
                GameOverGUI();
                break;
            case MenuState.missionComplete:
                MissionComplete();
                break;
            case MenuState.difficulty:
                Difficulty();
                break;
            case MenuState.options:
                Options();
                break;
            case MenuState.buyNow:
                BuyFullVersion();
                break;
            case MenuState.quitConfirmation:
                QuitConfirmation();
                break;
            case MenuState.pleaseWait:
                PleaseWait();
                break;
        }
    }

    /// <summary>
    /// Main menu, in the layout most menu screens here share. A title box is drawn with a
    /// transparent background, then the chosen background texture across the whole screen, then
    /// buttons with a 10% black tint in the saved text color. The free version adds a purchase
    /// button in the left column's fourth row. Quit opens a confirmation screen rather than
    /// quitting.
    /// </summary>
    private void MenuGUI()
    {
        // GUI colors are global and persist between calls, so each screen sets its own at the
        // start. Otherwise a grey left from another screen's locked buttons would tint this one.
        GUI.contentColor = Color.black;
        GUI.backgroundColor = new Color(0, 0, 0, 0);
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "-- Main Menu --");

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), currentMenuBackground);

        GUI.backgroundColor = new Color(0, 0, 0, 0.1f);
        GUI.contentColor = textColor;

        if (!isFullVersion) // If the player has the free version
        {
            // In an else-if chain only the first button reporting a click runs its handler, and
            // the buttons after it are not drawn for that event. Every handler here changes the
            // screen, so nothing visible is lost.
            if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[0], menuButtonW, menuButtonH), "Game Modes"))
            {
                menuState = MenuState.gameModes;
            }
            else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[1], menuButtonW, menuButtonH), "Credits"))
            {
                menuState = MenuState.credits;
            }
            else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[2], menuButtonW, menuButtonH), "Extras"))
            {
                menuState = MenuState.extras;
            }
            else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[3], menuButtonW, menuButtonH), "Buy Now!"))
            {
                // Opens the purchase page through Application.OpenURL and leaves menuState
                // unchanged, so the main menu stays up.
                Application.OpenURL("https://market.android.com/search?q=covert+ops%3A+condor+full&so=1&c=apps");
            }
            else if (GUI.Button(new Rect(menuButtonL[1], menuButtonT[3], menuButtonW, menuButtonH), "Quit"))
            {
                menuState = MenuState.quitConfirmation;
            }
        }
        else // If the player has the full version
        {
            if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[0], menuButtonW, menuButtonH), "Game Modes"))
            {
                menuState = MenuState.gameModes;
            }
            else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[1], menuButtonW, menuButtonH), "Credits"))
            {
                menuState = MenuState.credits;
            }
            else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[2], menuButtonW, menuButtonH), "Extras"))
            {
                menuState = MenuState.extras;
            }
            else if (GUI.Button(new Rect(menuButtonL[1], menuButtonT[3], menuButtonW, menuButtonH), "Quit"))
            {
                menuState = MenuState.quitConfirmation;
            }
        }
    }

    /// <summary>
    /// Draws only for campaign; any other mode gets an empty screen. Continue maps the current map
    /// name to the next scene through the switch below. The full version then loads that scene at
    /// once, in the gPause game state with menuState none, while the free version only updates the
    /// names and stays here. The four totals come from CoCGameState's final fields.
    /// </summary>
    private void MissionComplete()
    {
        if (gameMode == GameMode.campaign)
        {
            GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "--Mission Complete--");

            if (GUI.Button(new Rect(menuButtonL[1], levelButtonT[4], menuButtonW, menuButtonH), "Continue"))
            {
                // Saved before levelToLoad is overwritten, so the free-version check below can
                // still see which map was just finished.
                prevLevel = levelToLoad;

                // A name not listed in this switch, such as Map_Practice, leaves levelToLoad as it
                // was, so Continue in the full version loads the same scene again.
                switch (prevLevel)
                {
                    case "Map_1":
                        levelToLoad = "Map_2";
                        break;
                    case "Map_2":
                        levelToLoad = "Map_3";
                        break;
                    case "Map_3":
                        levelToLoad = "Map_4";
                        break;
                    case "Map_4":
                        levelToLoad = "Map_5";
                        break;
                    case "Map_5":
                        levelToLoad = "Map_6";
                        break;
                    case "Map_6":
                        levelToLoad = "Final_Scene";
                        break;
                    case "Map_7":
                        levelToLoad = "Map_8";
                        break;
                    case "Map_8":
                        levelToLoad = "Map_9";
                        break;
                    case "Map_9":
                        levelToLoad = "Menu";
                        break;
                }

                if (isFullVersion)
                {
                    CoCGameState.loadNewLevel(levelToLoad);
                    CoCGameState.gameState = CoCGameState.GameState.gPause;
                    menuState = MenuState.none;
                }
                else
                {
                    if (prevLevel == "Map_3")
                    {
                        levelToLoad = "Final_Scene";
                    }
                }

            }
            GUI.contentColor = Color.white;
            // The labels start a quarter of the way in plus fixed offsets, using integer division
            // of the screen size, and step 25 px down. On 800x480 they sit at x 220 and y 170,
            // 195, 220 and 245.
            GUI.Label(new Rect(Screen.width / 4 + 20, Screen.height / 4 + 50, Screen.width / 2, 25), "Aircraft Points:   " + CoCGameState.finalAirPlanes);
            GUI.Label(new Rect(Screen.width / 4 + 20, Screen.height / 4 + 75, Screen.width / 2, 25), "Turrets Points:    " + CoCGameState.finalTurrets);
            GUI.Label(new Rect(Screen.width / 4 + 20, Screen.height / 4 + 100, Screen.width / 2, 25), "Boats Points:     " + CoCGameState.finalBoats);
            GUI.Label(new Rect(Screen.width / 4 + 20, Screen.height / 4 + 125, Screen.width / 2, 25), "Score:               " + CoCGameState.finalScore);
        }
    }

    /// <summary>
    /// Mode selection. Campaign goes through Difficulty first; the other three go straight to their
    /// level list. Survival forces medium difficulty because it never visits the difficulty screen.
    /// Time trial and endurance keep whatever difficulty was last set.
    /// </summary>
    private void GameModes()
    {
        GUI.contentColor = Color.black;
        GUI.backgroundColor = new Color(0, 0, 0, 0);
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "-- Game Modes --");

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), currentMenuBackground);

        GUI.backgroundColor = new Color(0, 0, 0, 0.1f);
        GUI.contentColor = textColor;



        if (isFullVersion) // If the player has the full version
        {
            if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[0], menuButtonW, menuButtonH), "Campaign"))
            {
                menuState = MenuState.difficulty;
                gameMode = GameMode.campaign;
                
            }
            else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[1], menuButtonW, menuButtonH), "Survival"))
            {
                menuState = MenuState.levelSelect;
                gameMode = GameMode.survival;
                CoCGameState.difficulty = CoCGameState.Difficulty.medium;
            }
            else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[2], menuButtonW, menuButtonH), "Time Trial"))
            {
                menuState = MenuState.levelSelect;
                gameMode = GameMode.timeTrial;
            }
            else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[3], menuButtonW, menuButtonH), "Endurance"))
            {
                menuState = MenuState.levelSelect;
                gameMode = GameMode.endurance;
            }
            else if (GUI.Button(new Rect(menuButtonL[1], menuButtonT[3], menuButtonW, menuButtonH), "Back"))
            {
                menuState = MenuState.mainMenu;
            }
        }
        else // If the player has the free version
        {
            if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[0], menuButtonW, menuButtonH), "Campaign"))
            {
                menuState = MenuState.difficulty;
                gameMode = GameMode.campaign;
            }
            else if (GUI.Button(new Rect(menuButtonL[1], menuButtonT[3], menuButtonW, menuButtonH), "Back"))
            {
                menuState = MenuState.mainMenu;
            }
            // The free version draws its playable buttons in the text color, then switches to grey
            // for the locked modes. Each locked button sets prevState to gameModes, so No on the
            // purchase screen returns here.
            GUI.contentColor = Color.gray;
            if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[1], menuButtonW, menuButtonH), "Survival"))
            {
                prevState = MenuState.gameModes;
                menuState = MenuState.buyNow;
            }
            else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[3], menuButtonW, menuButtonH), "Endurance"))
            {
                prevState = MenuState.gameModes;
                menuState = MenuState.buyNow;
            }
            else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[2], menuButtonW, menuButtonH), "Time Trial"))
            {
                prevState = MenuState.gameModes;
                menuState = MenuState.buyNow;
            }
        }
    }

    /// <summary>
    /// Scrolls the credits text upward. off grows by deltaTime times speed on every call, so its
    /// rate depends on how many GUI events run per frame: with speed 15 and two calls per frame it
    /// rises 30 px per second.
    /// </summary>
    private void Credits()
    {
        GUI.backgroundColor = new Color(0, 0, 0, 0.1f);

        timing += Time.deltaTime;

        // The text is rebuilt on every call and copied into endCredits[0], so this literal is the
        // only source of the scrolling text.
        endText = "Director\n" +
                    "\tAlex Marlow\n" +
                    "\n" +
                    "Programming Team\n" +
                    "\tSam Fielding - Lead\n" +
                    "\tLee Brandt\n" +
                    "\tKim Ostrander\n" +
                    "\tPat Winslow\n" +
                    "\tRobin Calder\n" +
                    "\tCasey Hollis\n" +
                    "\tJordan Pell\n" +
                    "\n" +
                    "Design Team \n" +
                    "\tTaylor Renwick\n" +
                    "\tMorgan Ashby\n" +
                    "\tQuinn Halvard\n" +
                    "\tDrew Kessler\n" +
                    "\n" +
                    "3D Team\n" +
                    "\tJamie Thorne - Lead\n" +
                    "\tAlex Marlow\n" +
                    "\tRiley Stroud\n" +
			        "\tAvery Lindqvist\n" +
                    "\n" +
                    "2D Team\n" +
                    "\tCameron Vale - Lead\n" +
                    "\n" +
                    "Texture Artist\n" +
                    "\tReese Tolland\n" +
                    "\n" +
                    "Sound\n" +
                    "\tDevon Ashcroft\n" +
                    "\n" +
                    "Preproduction\n" +
                    "\tSkyler Penrose\n" +
                    "\n";

        endCredits[0] = endText;

        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "--Talrotec Studios--");

        off += (Time.deltaTime * speed);
        for (int i = 0; i < endCredits.Length; i++)
        {
            // With one entry, styleH = off - 20, so the text's top edge starts 20 px below the
            // bottom of the screen and rises as off grows.
            float styleH = endCredits.Length * (-20) + (i * 20 + (off));
            GUI.color = new Color(1f, 1f, 1f);
            // The label's y is the screen height minus styleH, and its height is four screens so
            // long text is not clipped. On a 480 px screen with off at 100, styleH is 80 and the
            // text starts at y 400. Its top reaches the top of the screen when off is 500.
            GUI.Label(new Rect(0, -styleH + Screen.height, Screen.width, Screen.height * 4), endCredits[i]);
            GUI.color = new Color(1f, 1f, 1f, 1f);
        }

        // Back sits in the bottom-right third: it starts at two thirds of the width and spans two
        // plane columns. It resets off and timing so the next visit starts below the screen again.
        if (GUI.Button(new Rect(planeButtonL[4], Screen.height - menuButtonH, planeButtonW * 2, menuButtonH), "Back"))
        {
            menuState = MenuState.mainMenu;
            timing = 0;
            off = 0;
        }
    }

    /// <summary>
    /// Extras list in two columns. Apart from Practice, each button only sets extraState and leaves
    /// menuState at extras, so OnGUI's inner switch draws the chosen sub-screen. Practice loads the
    /// practice map directly. It first sets levelToLoad so the pause briefing and page clamp
    /// recognise the map, then hides the menu and sets the gPause game state before the load.
    /// </summary>
    private void Extras()
    {
        GUI.contentColor = Color.black;
        GUI.backgroundColor = new Color(0, 0, 0, 0);
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "-- Extras --");

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), currentMenuBackground);

        GUI.backgroundColor = new Color(0, 0, 0, 0.1f);
        GUI.contentColor = textColor;

        if (isFullVersion)
        {
            if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[0], menuButtonW, menuButtonH), "Practice"))
            {
                // Practice is launched as campaign mode so the campaign game-over screen is used.
                gameMode = GameMode.campaign;
                levelToLoad = "Map_Practice";
                menuState = MenuState.none;
                CoCGameState.gameState = CoCGameState.GameState.gPause;
                CoCGameState.loadNewLevel("Map_Practice");
            }
            else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[1], menuButtonW, menuButtonH), "High Score"))
            {
                // HighScore's locked buttons open buyNow without setting prevState, so this stored
                // value is where No returns them.
                prevState = MenuState.extras;
                extraState = ExtrasMenu.eHighScore;
            }
            else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[2], menuButtonW, menuButtonH), "Tips"))
            {
                extraState = ExtrasMenu.eTips;
            }
            else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[3], menuButtonW, menuButtonH), "Airplanes"))
            {
                extraState = ExtrasMenu.eDisplayAirplanes;
            }
            else if (GUI.Button(new Rect(menuButtonL[1], menuButtonT[0], menuButtonW, menuButtonH), "Graphic Quality"))
            {
                // ShowQualitySettings and Calibrate set menuState to prevState on Back, so this
                // keeps them inside extras; Options stores options instead.
                prevState = MenuState.extras;
                extraState = ExtrasMenu.eQualitySettings;
            }
            else if (GUI.Button(new Rect(menuButtonL[1], menuButtonT[1], menuButtonW, menuButtonH), "Calibrate"))
            {
                prevState = MenuState.extras;
                extraState = ExtrasMenu.eCalibration;
            }
            else if (GUI.Button(new Rect(menuButtonL[1], menuButtonT[2], menuButtonW, menuButtonH), "Color Options"))
            {
                extraState = ExtrasMenu.eColor;
            }
            else if (GUI.Button(new Rect(menuButtonL[1], menuButtonT[3], menuButtonW, menuButtonH), "Back"))
            {
                menuState = MenuState.mainMenu;
            }
        }
        else
        {
            if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[0], menuButtonW, menuButtonH), "Practice"))
            {
                gameMode = GameMode.campaign;
                levelToLoad = "Map_Practice";
                menuState = MenuState.none;
                CoCGameState.gameState = CoCGameState.GameState.gPause;
                CoCGameState.loadNewLevel("Map_Practice");
            }
            else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[1], menuButtonW, menuButtonH), "High Score"))
            {
                prevState = MenuState.extras;
                extraState = ExtrasMenu.eHighScore;
            }
            else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[2], menuButtonW, menuButtonH), "Tips"))
            {
                extraState = ExtrasMenu.eTips;
            }
            else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[3], menuButtonW, menuButtonH), "Airplanes"))
            {
                extraState = ExtrasMenu.eDisplayAirplanes;
            }
            else if (GUI.Button(new Rect(menuButtonL[1], menuButtonT[0], menuButtonW, menuButtonH), "Graphic Quality"))
            {
                prevState = MenuState.extras;
                extraState = ExtrasMenu.eQualitySettings;
            }
            else if (GUI.Button(new Rect(menuButtonL[1], menuButtonT[1], menuButtonW, menuButtonH), "Calibrate"))
            {
                prevState = MenuState.extras;
                extraState = ExtrasMenu.eCalibration;
            }
            else if (GUI.Button(new Rect(menuButtonL[1], menuButtonT[3], menuButtonW, menuButtonH), "Back"))
            {
                menuState = MenuState.mainMenu;
            }

            // Color Options is the one locked extra in the free version. It is drawn grey after
            // the chain above and opens buyNow, with No returning to extras.
            GUI.contentColor = Color.gray;
            if (GUI.Button(new Rect(menuButtonL[1], menuButtonT[2], menuButtonW, menuButtonH), "Color Options"))
            {
                prevState = MenuState.extras;
                menuState = MenuState.buyNow;
            }
        }
    }

    /// <summary>
    /// Chooses which score table to show by setting highScore; Back clears extraState to return to
    /// the extras list. Campaign and Back are drawn for both versions. The three other modes open
    /// their table in the full version and the purchase screen in the free version.
    /// </summary>
    private void HighScore()
    {
        GUI.contentColor = Color.black;
        GUI.backgroundColor = new Color(0, 0, 0, 0);
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "-- High Score --");

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), currentMenuBackground);

        GUI.backgroundColor = new Color(0, 0, 0, 0.1f);
        GUI.contentColor = textColor;

        if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[0], menuButtonW, menuButtonH), "Campaign"))
        {
            highScore = HighScoreState.campaign;
        }
        else if (GUI.Button(new Rect(menuButtonL[1], menuButtonT[3], menuButtonW, menuButtonH), "Back"))
        {
            extraState = ExtrasMenu.none;
        }

        if (isFullVersion)
        {
            if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[1], menuButtonW, menuButtonH), "Survival"))
            {
                highScore = HighScoreState.survival;
            }
            else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[2], menuButtonW, menuButtonH), "Time Trial"))
            {
                highScore = HighScoreState.timeTrial;
            }
            else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[3], menuButtonW, menuButtonH), "Endurance"))
            {
                highScore = HighScoreState.endurance;
            }
        }
        else
        {
            GUI.contentColor = Color.grey;
            if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[1], menuButtonW, menuButtonH), "Survival"))
            {
                // Only menuState changes here; extraState stays eHighScore. When No restores
                // extras, the score chooser is shown again rather than the list.
                menuState = MenuState.buyNow;
            }
            else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[2], menuButtonW, menuButtonH), "Time Trial"))
            {
                menuState = MenuState.buyNow;
            }
            else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[3], menuButtonW, menuButtonH), "Endurance"))
            {
                menuState = MenuState.buyNow;
            }
        }
    }

    /// <summary>
    /// Shows the saved score of each campaign map from PlayerPrefs, with maps 1 to 5 in the left
    /// column and 6 to 9 in the right. GetInt returns 0 for any key never written, so unplayed maps
    /// show 0. The title box is only as tall as a plane button row. Back, in the last row of the
    /// right column, returns to the chooser by resetting highScore.
    /// </summary>
    private void ShowCampaingScores()
    {
        GUI.contentColor = Color.black;
        GUI.backgroundColor = new Color(0, 0, 0, 0);
        GUI.Box(new Rect(0, 0, Screen.width, this.planeButtonH), "-- Campaign HighScores --");

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), currentMenuBackground);

        GUI.backgroundColor = new Color(0, 0, 0, 0.1f);
        GUI.contentColor = textColor;

        GUI.Label(new Rect(menuButtonL[0], levelButtonT[0], menuButtonW, menuButtonH), "Level 1: " + PlayerPrefs.GetInt("GameState Map_1"));
        GUI.Label(new Rect(menuButtonL[0], levelButtonT[1], menuButtonW, menuButtonH), "Level 2: " + PlayerPrefs.GetInt("GameState Map_2"));
        GUI.Label(new Rect(menuButtonL[0], levelButtonT[2], menuButtonW, menuButtonH), "Level 3: " + PlayerPrefs.GetInt("GameState Map_3"));
        GUI.Label(new Rect(menuButtonL[0], levelButtonT[3], menuButtonW, menuButtonH), "Level 4: " + PlayerPrefs.GetInt("GameState Map_4"));
        GUI.Label(new Rect(menuButtonL[0], levelButtonT[4], menuButtonW, menuButtonH), "Level 5: " + PlayerPrefs.GetInt("GameState Map_5"));
        GUI.Label(new Rect(menuButtonL[1], levelButtonT[0], menuButtonW, menuButtonH), "Level 6: " + PlayerPrefs.GetInt("GameState Map_6"));
        GUI.Label(new Rect(menuButtonL[1], levelButtonT[1], menuButtonW, menuButtonH), "Level 7: " + PlayerPrefs.GetInt("GameState Map_7"));
        GUI.Label(new Rect(menuButtonL[1], levelButtonT[2], menuButtonW, menuButtonH), "Level 8: " + PlayerPrefs.GetInt("GameState Map_8"));
        GUI.Label(new Rect(menuButtonL[1], levelButtonT[3], menuButtonW, menuButtonH), "Level 9: " + PlayerPrefs.GetInt("GameState Map_9"));

        if (GUI.Button(new Rect(menuButtonL[1], levelButtonT[4], menuButtonW, menuButtonH), "Back"))
        {
            highScore = HighScoreState.none;
        }

    }

    /// <summary>
    /// Same layout for the three survival entries, read as integers; keys never written show 0.
    /// </summary>
    private void ShowSurvivalScores()
    {
        GUI.contentColor = Color.black;
        GUI.backgroundColor = new Color(0, 0, 0, 0);
        GUI.Box(new Rect(0, 0, Screen.width, this.planeButtonH), "-- Survival HighScores --");

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), currentMenuBackground);

        GUI.backgroundColor = new Color(0, 0, 0, 0.1f);
        GUI.contentColor = textColor;

        GUI.Label(new Rect(menuButtonL[0], levelButtonT[0], menuButtonW, menuButtonH), "Level 1: " + PlayerPrefs.GetInt("GameState_Endurance1"));
        GUI.Label(new Rect(menuButtonL[0], levelButtonT[1], menuButtonW, menuButtonH), "Level 2: " + PlayerPrefs.GetInt("GameState_Endurance2"));
        GUI.Label(new Rect(menuButtonL[0], levelButtonT[2], menuButtonW, menuButtonH), "Level 3: " + PlayerPrefs.GetInt("GameState_Endurance3"));

        if (GUI.Button(new Rect(menuButtonL[1], levelButtonT[4], menuButtonW, menuButtonH), "Back"))
        {
            highScore = HighScoreState.none;
        }
    }

    /// <summary>
    /// Time trial results are stored as floats and printed with float formatting. The labels are
    /// half the screen wide so longer numbers fit, and keys never written read as 0.
    /// </summary>
    private void ShowTimeTrialScores()
    {
        GUI.contentColor = Color.black;
        GUI.backgroundColor = new Color(0, 0, 0, 0);
        GUI.Box(new Rect(0, 0, Screen.width, this.planeButtonH), "-- Time Trial HighScores --");

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), currentMenuBackground);

        GUI.backgroundColor = new Color(0, 0, 0, 0.1f);
        GUI.contentColor = textColor;

        GUI.Label(new Rect(menuButtonL[0], levelButtonT[0], Screen.width * 0.5f, menuButtonH), "Level 1: " + PlayerPrefs.GetFloat("GameState Map_Rings_Time1").ToString());
        GUI.Label(new Rect(menuButtonL[0], levelButtonT[1], Screen.width * 0.5f, menuButtonH), "Level 2: " + PlayerPrefs.GetFloat("GameState Map_Rings_Time2").ToString());
        GUI.Label(new Rect(menuButtonL[0], levelButtonT[2], Screen.width * 0.5f, menuButtonH), "Level 3: " + PlayerPrefs.GetFloat("GameState_Map_Rings_Time3").ToString());
        GUI.Label(new Rect(menuButtonL[0], levelButtonT[3], Screen.width * 0.5f, menuButtonH), "Level 4: " + PlayerPrefs.GetFloat("GameState_Rings_Time4").ToString());
        GUI.Label(new Rect(menuButtonL[0], levelButtonT[4], Screen.width * 0.5f, menuButtonH), "Level 5: " + PlayerPrefs.GetFloat("GameState_Rings_Time5").ToString());
        GUI.Label(new Rect(menuButtonL[1], levelButtonT[0], Screen.width * 0.5f, menuButtonH), "Level 6: " + PlayerPrefs.GetFloat("GameState_Rings_Time6").ToString());
        GUI.Label(new Rect(menuButtonL[1], levelButtonT[1], Screen.width * 0.5f, menuButtonH), "Level 7: " + PlayerPrefs.GetFloat("GameState_Rings_Time7").ToString());

        if (GUI.Button(new Rect(menuButtonL[1], levelButtonT[4], menuButtonW, menuButtonH), "Back"))
        {
            highScore = HighScoreState.none;
        }
    }

    /// <summary>
    /// Two endurance results read as integers, shown in the same two-column layout as the other
    /// tables.
    /// </summary>
    private void ShowEnduranceScores()
    {
        GUI.contentColor = Color.black;
        GUI.backgroundColor = new Color(0, 0, 0, 0);
        GUI.Box(new Rect(0, 0, Screen.width, this.planeButtonH), "-- Endurance HighScores --");

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), currentMenuBackground);

        GUI.backgroundColor = new Color(0, 0, 0, 0.1f);
        GUI.contentColor = textColor;

        GUI.Label(new Rect(menuButtonL[0], levelButtonT[0], menuButtonW, menuButtonH), "Level 1: " + PlayerPrefs.GetInt("GameState Map_Rings_Endur1"));
        GUI.Label(new Rect(menuButtonL[0], levelButtonT[1], menuButtonW, menuButtonH), "Level 2: " + PlayerPrefs.GetInt("GameState Map_Rings_Endur2"));

        if (GUI.Button(new Rect(menuButtonL[1], levelButtonT[4], menuButtonW, menuButtonH), "Back"))
        {
            highScore = HighScoreState.none;
        }
    }

    /// <summary>
    /// Fixed tips list on the shared background texture in grey, with a red Back at the
    /// bottom-right that returns to the extras list. The game-over screen shows similar hints one
    /// at a time from its own list in GameOverGUI.
    /// </summary>
    private void Tips()
    {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background);

        GUI.backgroundColor = new Color(0, 0, 0, 0.1f);
        GUI.contentColor = Color.gray;

        string text = "Tips:\n" +
            " - A green icon represents the objective you need to defend\n" +
            " - A red icon represents the objective you need to destroy\n" +
            " - A blue icon represents a runway you can land on\n" +
            " - Make sure the throttle is at max when taking off\n" +
            " - Hit the pause button if you need to see what the objectives are\n" +
            " - When all objectives are destroyed, land to complete the mission\n" +
            " - When landing, remember to throttle down\n" +
            " - Swipe with one finger from the center of the screen in the same direction you are banking to do a barrel roll\n" +
            " - Barrel roll to dodge missiles\n" +
            " - When dogfighting, slow down to keep track of the enemy\n" +
            " - Hold the boost button to gain a increase speed\n" +
            " - If you're going too slow, the speed will turn orange\n" +
            " - Altitude color becomes red when you are too close to the ground\n" +
            " - DON'T CRASH!!!!!!!!!!\n";

        GUI.Label(new Rect(0, 0, Screen.width, Screen.height), text);

        GUI.contentColor = Color.red;
        // The button is as wide as a menu button, 10% of the height tall, and touches the
        // bottom-right corner.
        if (GUI.Button(new Rect(Screen.width - menuButtonW, Screen.height - Screen.height * 0.1f, menuButtonW, Screen.height * 0.1f), "Back"))
        {
            extraState = ExtrasMenu.none;
        }
    }

    /// <summary>
    /// Reached for campaign through GameModes, and from PlaneSelect's Back. Each choice writes
    /// CoCGameState.difficulty and opens the level select state, which draws the list for the
    /// current gameMode. Back returns to the mode list.
    /// </summary>
    private void Difficulty()
    {
        GUI.contentColor = Color.black;
        GUI.backgroundColor = new Color(0, 0, 0, 0);
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "-- Difficulty --");

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), currentMenuBackground);

        GUI.backgroundColor = new Color(0, 0, 0, 0.1f);
        GUI.contentColor = textColor;

        if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[0], menuButtonW, menuButtonH), "Easy"))
        {
            menuState = MenuState.levelSelect;
            CoCGameState.difficulty = CoCGameState.Difficulty.easy;
        }
        else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[1], menuButtonW, menuButtonH), "Medium"))
        {
            menuState = MenuState.levelSelect;
            CoCGameState.difficulty = CoCGameState.Difficulty.medium;
        }
        else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[2], menuButtonW, menuButtonH), "Hard"))
        {
            menuState = MenuState.levelSelect;
            CoCGameState.difficulty = CoCGameState.Difficulty.hard;
        }
        else if (GUI.Button(new Rect(menuButtonL[1], menuButtonT[3], menuButtonW, menuButtonH), "Back"))
        {
            menuState = MenuState.gameModes;
        }
    }

    /// <summary>
    /// Nine campaign maps, 1 to 5 on the left and 6 to 9 on the right. A level button only stores
    /// the scene name and opens plane selection; PlaneSelect's Start Mission loads the level.
    /// prevState is set on every draw, so No on the purchase screen returns to this list. In the
    /// free version maps 1 to 3 are open and 4 to 9 are drawn grey.
    /// </summary>
    private void CampaignLevels()
    {
        GUI.contentColor = Color.black;
        GUI.backgroundColor = new Color(0, 0, 0, 0);
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "-- Campaign --");

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), currentMenuBackground);

        GUI.backgroundColor = new Color(0, 0, 0, 0.1f);
        GUI.contentColor = textColor;


        prevState = MenuState.levelSelect;
        if (isFullVersion)
        {
            if (GUI.Button(new Rect(menuButtonL[0], levelButtonT[0], menuButtonW, menuButtonH), "Level 1"))
            {
                menuState = MenuState.planeSelection;
                levelToLoad = "Map_1";
            }
            else if (GUI.Button(new Rect(menuButtonL[0], levelButtonT[1], menuButtonW, menuButtonH), "Level 2"))
            {
                menuState = MenuState.planeSelection;
                levelToLoad = "Map_2";
            }
            else if (GUI.Button(new Rect(menuButtonL[0], levelButtonT[2], menuButtonW, menuButtonH), "Level 3"))
            {
                menuState = MenuState.planeSelection;
                levelToLoad = "Map_3";
            }
            else if (GUI.Button(new Rect(menuButtonL[0], levelButtonT[3], menuButtonW, menuButtonH), "Level 4"))
            {
                menuState = MenuState.planeSelection;
                levelToLoad = "Map_4";
            }
            else if (GUI.Button(new Rect(menuButtonL[0], levelButtonT[4], menuButtonW, menuButtonH), "Level 5"))
            {
                menuState = MenuState.planeSelection;
                levelToLoad = "Map_5";
            }
            else if (GUI.Button(new Rect(menuButtonL[1], levelButtonT[0], menuButtonW, menuButtonH), "Level 6"))
            {
                menuState = MenuState.planeSelection;
                levelToLoad = "Map_6";
            }
            else if (GUI.Button(new Rect(menuButtonL[1], levelButtonT[1], menuButtonW, menuButtonH), "Level 7"))
            {
                menuState = MenuState.planeSelection;
                levelToLoad = "Map_7";
            }
            else if (GUI.Button(new Rect(menuButtonL[1], levelButtonT[2], menuButtonW, menuButtonH), "Level 8"))
            {
                menuState = MenuState.planeSelection;
                levelToLoad = "Map_8";
            }
            else if (GUI.Button(new Rect(menuButtonL[1], levelButtonT[3], menuButtonW, menuButtonH), "Level 9"))
            {
                menuState = MenuState.planeSelection;
                levelToLoad = "Map_9";
            }
        }
        else
        {
            if (GUI.Button(new Rect(menuButtonL[0], levelButtonT[0], menuButtonW, menuButtonH), "Level 1"))
            {
                menuState = MenuState.planeSelection;
                levelToLoad = "Map_1";
            }
            else if (GUI.Button(new Rect(menuButtonL[0], levelButtonT[1], menuButtonW, menuButtonH), "Level 2"))
            {
                menuState = MenuState.planeSelection;
                levelToLoad = "Map_2";
            }
            else if (GUI.Button(new Rect(menuButtonL[0], levelButtonT[2], menuButtonW, menuButtonH), "Level 3"))
            {
                menuState = MenuState.planeSelection;
                levelToLoad = "Map_3";
            }
            GUI.contentColor = Color.gray;
            if (GUI.Button(new Rect(menuButtonL[0], levelButtonT[3], menuButtonW, menuButtonH), "Level 4"))
            {
                menuState = MenuState.buyNow;
            }
            else if (GUI.Button(new Rect(menuButtonL[0], levelButtonT[4], menuButtonW, menuButtonH), "Level 5"))
            {
                menuState = MenuState.buyNow;
            }
            else if (GUI.Button(new Rect(menuButtonL[1], levelButtonT[0], menuButtonW, menuButtonH), "Level 6"))
            {
                menuState = MenuState.buyNow;
            }
            else if (GUI.Button(new Rect(menuButtonL[1], levelButtonT[1], menuButtonW, menuButtonH), "Level 7"))
            {
                menuState = MenuState.buyNow;
            }
            else if (GUI.Button(new Rect(menuButtonL[1], levelButtonT[2], menuButtonW, menuButtonH), "Level 8"))
            {
                menuState = MenuState.buyNow;
            }
            else if (GUI.Button(new Rect(menuButtonL[1], levelButtonT[3], menuButtonW, menuButtonH), "Level 9"))
            {
                menuState = MenuState.buyNow;
            }
        }

        // Restores the text color after the free branch left it grey, so Back does not look
        // locked. Back returns to Difficulty, which campaign passes through.
        GUI.contentColor = textColor;
        if (GUI.Button(new Rect(menuButtonL[1], levelButtonT[4], menuButtonW, menuButtonH), "Back"))
        {
            menuState = MenuState.difficulty;
        }
    }

    /// <summary>
    /// Three survival maps, open in both versions; in the free version GameModes sends Survival to
    /// the purchase screen instead. Their Map_Endurance scene names are the ones Update and
    /// PauseMenu treat as one-page briefings.
    /// </summary>
    private void SurvivalLevels()
    {
        GUI.contentColor = Color.black;
        GUI.backgroundColor = new Color(0, 0, 0, 0);
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "-- Survival --");

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), currentMenuBackground);

        GUI.backgroundColor = new Color(0, 0, 0, 0.1f);
        GUI.contentColor = textColor;

        if (GUI.Button(new Rect(menuButtonL[0], levelButtonT[0], menuButtonW, menuButtonH), "Level 1"))
        {
            menuState = MenuState.planeSelection;
            levelToLoad = "Map_Endurance1";
        }
        else if (GUI.Button(new Rect(menuButtonL[0], levelButtonT[1], menuButtonW, menuButtonH), "Level 2"))
        {
            menuState = MenuState.planeSelection;
            levelToLoad = "Map_Endurance2";
        }
        else if (GUI.Button(new Rect(menuButtonL[0], levelButtonT[2], menuButtonW, menuButtonH), "Level 3"))
        {
            menuState = MenuState.planeSelection;
            levelToLoad = "Map_Endurance3";
        }
        else if (GUI.Button(new Rect(menuButtonL[1], levelButtonT[4], menuButtonW, menuButtonH), "Back"))
        {
            menuState = MenuState.gameModes;
        }

    }

    /// <summary>
    /// Seven time trial maps. The free version opens only Level 2. Its locked buttons set prevState
    /// to gameModes, so No on the purchase screen returns to the mode list rather than this one.
    /// </summary>
    private void TimeTrialLevels()
    {
        GUI.contentColor = Color.black;
        GUI.backgroundColor = new Color(0, 0, 0, 0);
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "-- Time Trial --");

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), currentMenuBackground);

        GUI.backgroundColor = new Color(0, 0, 0, 0.1f);
        GUI.contentColor = textColor;

        if (isFullVersion)
        {
            if (GUI.Button(new Rect(menuButtonL[0], levelButtonT[0], menuButtonW, menuButtonH), "Level 1"))
            {
                menuState = MenuState.planeSelection;
                levelToLoad = "Map_Rings_Time1";
            }
            else if (GUI.Button(new Rect(menuButtonL[0], levelButtonT[1], menuButtonW, menuButtonH), "Level 2"))
            {
                menuState = MenuState.planeSelection;
                levelToLoad = "Map_Rings_Time2";
            }
            else if (GUI.Button(new Rect(menuButtonL[0], levelButtonT[2], menuButtonW, menuButtonH), "Level 3"))
            {
                menuState = MenuState.planeSelection;
                levelToLoad = "Map_Rings_Time3";
            }
            else if (GUI.Button(new Rect(menuButtonL[0], levelButtonT[3], menuButtonW, menuButtonH), "Level 4"))
            {
                menuState = MenuState.planeSelection;
                levelToLoad = "Map_Rings_Time4";
            }
            else if (GUI.Button(new Rect(menuButtonL[0], levelButtonT[4], menuButtonW, menuButtonH), "Level 5"))
            {
                menuState = MenuState.planeSelection;
                levelToLoad = "Map_Rings_Time5";
            }
            else if (GUI.Button(new Rect(menuButtonL[1], levelButtonT[0], menuButtonW, menuButtonH), "Level 6"))
            {
                menuState = MenuState.planeSelection;
                levelToLoad = "Map_Rings_Time6";
            }
            else if (GUI.Button(new Rect(menuButtonL[1], levelButtonT[1], menuButtonW, menuButtonH), "Level 7"))
            {
                menuState = MenuState.planeSelection;
                levelToLoad = "Map_Rings_Time7";
            }
            else if (GUI.Button(new Rect(menuButtonL[1], levelButtonT[4], menuButtonW, menuButtonH), "Back"))
            {
                menuState = MenuState.gameModes;
            }
        }
        else
        {
            if (GUI.Button(new Rect(menuButtonL[0], levelButtonT[1], menuButtonW, menuButtonH), "Level 2"))
            {
                menuState = MenuState.planeSelection;
                levelToLoad = "Map_Rings_Time2";
            }
            else if (GUI.Button(new Rect(menuButtonL[1], levelButtonT[4], menuButtonW, menuButtonH), "Back"))
            {
                menuState = MenuState.gameModes;
            }


            GUI.contentColor = Color.gray;
            if (GUI.Button(new Rect(menuButtonL[0], levelButtonT[0], menuButtonW, menuButtonH), "Level 1"))
            {
                prevState = MenuState.gameModes;
                menuState = MenuState.buyNow;
            }
            else if (GUI.Button(new Rect(menuButtonL[0], levelButtonT[2], menuButtonW, menuButtonH), "Level 3"))
            {
                prevState = MenuState.gameModes;
                menuState = MenuState.buyNow;
            }
            else if (GUI.Button(new Rect(menuButtonL[0], levelButtonT[3], menuButtonW, menuButtonH), "Level 4"))
            {
                prevState = MenuState.gameModes;
                menuState = MenuState.buyNow;
            }
            else if (GUI.Button(new Rect(menuButtonL[0], levelButtonT[4], menuButtonW, menuButtonH), "Level 5"))
            {
                prevState = MenuState.gameModes;
                menuState = MenuState.buyNow;
            }
            else if (GUI.Button(new Rect(menuButtonL[1], levelButtonT[0], menuButtonW, menuButtonH), "Level 6"))
            {
                prevState = MenuState.gameModes;
                menuState = MenuState.buyNow;
            }
            else if (GUI.Button(new Rect(menuButtonL[1], levelButtonT[1], menuButtonW, menuButtonH), "Level 7"))
            {
                prevState = MenuState.gameModes;
                menuState = MenuState.buyNow;
            }
        }
    }

    /// <summary>
    /// Two ring endurance maps, open in both versions, with Back returning to the mode list.
    /// </summary>
    void EnduranceLevels()
    {
        GUI.contentColor = Color.black;
        GUI.backgroundColor = new Color(0, 0, 0, 0);
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "-- Endurance --");

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), currentMenuBackground);

        GUI.backgroundColor = new Color(0, 0, 0, 0.1f);
        GUI.contentColor = textColor;

        if (GUI.Button(new Rect(menuButtonL[0], levelButtonT[0], menuButtonW, menuButtonH), "Level 1"))
        {
            menuState = MenuState.planeSelection;
            levelToLoad = "Map_Rings_Endur1";
        }
        else if (GUI.Button(new Rect(menuButtonL[0], levelButtonT[1], menuButtonW, menuButtonH), "Level 2"))
        {
            menuState = MenuState.planeSelection;
            levelToLoad = "Map_Rings_Endur2";
        }
        else if (GUI.Button(new Rect(menuButtonL[1], levelButtonT[4], menuButtonW, menuButtonH), "Back"))
        {
            menuState = MenuState.gameModes;
        }
    }

    /// <summary>
    /// Briefing overlay shown while menuState is pause. It forces the time scale to 0 on every
    /// draw, fills up to three briefing pages for the current map, shows the page that briefingPage
    /// selects with swipe hints, and animates a scan bar. Play, Main Menu and Restart restore the
    /// time scale to 1.
    /// </summary>
    private void PauseMenu()
    {
        // A new array on each call, filled from levelToLoad below, so no page text carries over
        // from one call to the next.
        string[] labelText = new string[3];
        Time.timeScale = 0f;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background);
        GUI.contentColor = Color.green;

        switch (levelToLoad)
        {
            case "Map_1":
                labelText[0] = "Objective:\n Start on aircraft carrier USS Kennedy, fly to an enemy pirate supply island off the Somali coast, dodge/destroy SAMs (Surface to Air Missiles), and destroy the Supply Depots.";
                labelText[1] = "Mission Statement:\n 08:00- Reports of multiple allied aircraft have gone down off the coast of Somalia on a small island housing a highly organized rebellion of pirates that are threatening the stability of the area. Destroy their Supply Depot and eliminate use of their anti-aircraft.";
                // The hints show the directions that still change the page. Page 0 shows only the
                // right-pointing hint at the bottom-right, and the last page only the
                // left-pointing one at the bottom-left.
                switch (briefingPage)
                {
                    case 0:
                        GUI.Label(new Rect(swipeLabelX, swipeLabelY, swipeLabelW, swipeLabelH), "Swipe ->");
                        break;
                    case 1:
                        GUI.Label(new Rect(0, swipeLabelY, swipeLabelW, swipeLabelH), "<- Swipe");
                        break;
                }
                break;
            case "Map_2":
                labelText[0] = "Objective:\n Enemy pirates are attacking our carrier. Protect the carrier from enemies.";
                labelText[1] = "Mission Statement:\n (WARNING) Hostile enemy ships encroaching on our location, man your planes and prepare to take fire! Don't hesitate to kill the hostiles, PROTECT THE SHIP!";
                switch (briefingPage)
                {
                    case 0:
                        GUI.Label(new Rect(swipeLabelX, swipeLabelY, swipeLabelW, swipeLabelH), "Swipe ->");
                        break;
                    case 1:
                        GUI.Label(new Rect(0, swipeLabelY, swipeLabelW, swipeLabelH), "<- Swipe");
                        break;
                }
                break;
            case "Map_3":
                labelText[0] = "Objective:\n Regain control of a local aircraft base off the coast of Somalia. Fight off pirate plane fighters, destroy the pirate Outpost.";
                labelText[1] = "Mission Statement:\n 12:00- Intel found in the wreckage of the enemy vessels have led us to believe this rebellion is highly funded and trained by an unknown source and has taken possession of an allied aircraft base inland. Find the base and destroy their barracks, control towers, and guard posts.";
                switch (briefingPage)
                {
                    case 0:
                        GUI.Label(new Rect(swipeLabelX, swipeLabelY, swipeLabelW, swipeLabelH), "Swipe ->");
                        break;
                    case 1:
                        GUI.Label(new Rect(0, swipeLabelY, swipeLabelW, swipeLabelH), "<- Swipe");
                        break;
                }
                break;
            case "Map_4":
                labelText[0] = "Objective:\n Dog Fight in the Clouds.";
                labelText[1] = "Mission Statement:\n Warning! Radar has picked up multiple blips that could be enemy aircraft, prepare for invasion! Mission Statement:\n Once the last plane is destroyed you make your way back to the aircraft carrier to land.";
                switch (briefingPage)
                {
                    case 0:
                        GUI.Label(new Rect(swipeLabelX, swipeLabelY, swipeLabelW, swipeLabelH), "Swipe ->");
                        break;
                    case 1:
                        GUI.Label(new Rect(0, swipeLabelY, swipeLabelW, swipeLabelH), "<- Swipe");
                        break;
                }
                break;
            case "Map_5":
                labelText[0] = "Objective:\n Attack a B-52 protected by other planes before it gets to its' destination.";
                labelText[1] = "Mission Statement:\n Intel has come in and it seems that those planes were the end of a convoy for a carrier plane that is making its way to Africa loaded with munitions and WMD. We must find that convoy and destroy it at all cost!";
                switch (briefingPage)
                {
                    case 0:
                        GUI.Label(new Rect(swipeLabelX, swipeLabelY, swipeLabelW, swipeLabelH), "Swipe ->");
                        break;
                    case 1:
                        GUI.Label(new Rect(0, swipeLabelY, swipeLabelW, swipeLabelH), "<- Swipe");
                        break;
                }
                break;
            case "Map_6":
                labelText[0] = "Objective:\n Attack a coastal fortification. Enemy aircraft and the large gun turrets will need to be destroyed.";
                labelText[1] = "Mission Statement:\n We have located where the convoy was headed off the coast of Africa. We are being told all arms from around the world are being funneled through this location. It is vital we find this fortification and destroy its' defenses by any means possible.";
                labelText[2] = "Mission Statement:\n Once the enemy has been cleared, land at the fortification which we will use as home base. Take off from the aircraft carrier off the coast of Africa. Once the enemy planes and large gun turrets have been destroyed you must land on the airfield located in the middle of the enemy fortification.";
                // Three-page maps add a middle page that shows both hints, since a swipe either
                // way changes the page from there.
                switch (briefingPage)
                {
                    case 0:
                        GUI.Label(new Rect(swipeLabelX, swipeLabelY, swipeLabelW, swipeLabelH), "Swipe ->");
                        break;
                    case 1:
                        GUI.Label(new Rect(swipeLabelX, swipeLabelY, swipeLabelW, swipeLabelH), "Swipe ->");
                        GUI.Label(new Rect(0, swipeLabelY, swipeLabelW, swipeLabelH), "<- Swipe");
                        break;
                    case 2:
                        GUI.Label(new Rect(0, swipeLabelY, swipeLabelW, swipeLabelH), "<- Swipe");
                        break;
                }
                break;
            case "Map_7":
                labelText[0] = "Objective:\n Protect the convoy.";
                labelText[1] = "Mission Statement:\n Our convoy loaded with munitions and military personnel is on its' way here, and is under attack, you must protect this convoy at all cost so we can set up a strong hold at your location!";
                labelText[2] = "Mission Statement:\n Take off from the airfield off the coast of Africa, you will immediately see a big air convoy under attack. You must defeat all enemy aircraft before the convoy reaches zero health.";
                switch (briefingPage)
                {
                    case 0:
                        GUI.Label(new Rect(swipeLabelX, swipeLabelY, swipeLabelW, swipeLabelH), "Swipe ->");
                        break;
                    case 1:
                        GUI.Label(new Rect(swipeLabelX, swipeLabelY, swipeLabelW, swipeLabelH), "Swipe ->");
                        GUI.Label(new Rect(0, swipeLabelY, swipeLabelW, swipeLabelH), "<- Swipe");
                        break;
                    case 2:
                        GUI.Label(new Rect(0, swipeLabelY, swipeLabelW, swipeLabelH), "<- Swipe");
                        break;
                }
                break;
            case "Map_8":
                labelText[0] = "Mission Statement:\n Intel is coming in telling us before we fortify this enemy location, a convoy of armed vehicles is heading to an unknown location. We are not sure what they are loaded with or where they are located, scout the area and upon contact destroy all aremed vehicles.";
                labelText[1] = "Mission Statement:\n We need to know what they were loaded with so anything not armed needs to be in contact for further review. Take off from the airfield and start scouting the local area. You will get sight of a deep canyon in the distance, upon further review you find the convoy and while getting fired upon.";
                labelText[2] = "Mission Statement:\n In the middle of this convoy is a huge missile that could be a nuclear device. You must destroy the front and back of this convoy while keeping the missile intact, if the missile is destroyed the mission is a failure.";
                switch (briefingPage)
                {
                    case 0:
                        GUI.Label(new Rect(swipeLabelX, swipeLabelY, swipeLabelW, swipeLabelH), "Swipe ->");
                        break;
                    case 1:
                        GUI.Label(new Rect(swipeLabelX, swipeLabelY, swipeLabelW, swipeLabelH), "Swipe ->");
                        GUI.Label(new Rect(0, swipeLabelY, swipeLabelW, swipeLabelH), "<- Swipe");
                        break;
                    case 2:
                        GUI.Label(new Rect(0, swipeLabelY, swipeLabelW, swipeLabelH), "<- Swipe");
                        break;
                }
                break;
            case "Map_9":
                labelText[0] = "Mission Statement:\n Final Assault! This is it, we have located the main complex that is being used as the hub for distribution of all arms " +
                    "to the surrounding warlords. We are being told they have taken over the local populous and built a huge facility that...";
                labelText[1] = "Mission Statement:\n houses scientist prisoners who are being used to create multiple nuclear weapons. We must destroy all enemy fortifications while keeping all surrounding buildings intact, THIS IS A MUST!!" +
                    " We will then send in ground reinforcements that will secure the buildings and free the local populous.";
                switch (briefingPage)
                {
                    case 0:
                        GUI.Label(new Rect(swipeLabelX, swipeLabelY, swipeLabelW, swipeLabelH), "Swipe ->");
                        break;
                    case 1:
                        GUI.Label(new Rect(0, swipeLabelY, swipeLabelW, swipeLabelH), "<- Swipe");
                        break;
                }
                break;
            // These modes fill only slot 0 and draw no swipe hint, so the objective is the only
            // page shown.
            case "Map_Endurance1":
            case "Map_Endurance2":
            case "Map_Endurance3":
                labelText[0] = "Objective\nStay alive as long as possible.";
                break;
            case "Map_Rings_Endur1":
            case "Map_Rings_Endur2":
                labelText[0] = "Objective\nFly through as many rings as you can in the given time.";
                break;
            case "Map_Rings_Time1":
            case "Map_Rings_Time2":
            case "Map_Rings_Time3":
            case "Map_Rings_Time4":
            case "Map_Rings_Time5":
            case "Map_Rings_Time6":
            case "Map_Rings_Time7":
                labelText[0] = "Objective\nFly through the rings as fast as you can.";
                break;
            case "Map_Practice":
                labelText[0] = "Objective\nFly around to get a feel for the game. Practice your landing in here as well.";
                break;
        }

        // The box covers the top 80% of the screen, and its title shows the objective counters
        // from CoCGameState.
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height * 0.8f), "Objectives Destroyed: " + CoCGameState.objectivesDestroyed + "/" + CoCGameState.objectivesToDestroy);

        // labelText[briefingPage] depends on the clamp in Update. A slot left unset for the
        // current level is null, and nothing is drawn for it.
        GUI.Label(new Rect(Screen.width * 0.15f, Screen.height * 0.2f, Screen.width * 0.7f, Screen.height * 0.6f), labelText[briefingPage]);

        GUI.contentColor = Color.cyan;
        // Play resumes the level. briefingPage and off are reset for the next pause, time runs
        // again, menuState none hides the overlay, and the game state becomes gPlay.
        if (GUI.Button(new Rect(0, Screen.height - Screen.height * 0.2f, Screen.width * 0.25f, Screen.height * 0.2f), "Play"))
        {
            briefingPage = 0;
            Time.timeScale = 1f;
            menuState = MenuState.none;
            CoCGameState.gameState = CoCGameState.GameState.gPlay;
            off = 0;
        }
        else if (GUI.Button(new Rect(Screen.width * 0.25f, Screen.height - Screen.height * 0.2f, Screen.width * 0.25f, Screen.height * 0.2f), "Main Menu"))
        {
            briefingPage = 0;
            // Loads the menu scene and sets menuState to mainMenu. Because menuState is static,
            // the main menu is drawn once the menu scene is up.
            CoCGameState.loadNewLevel("Menu");
            menuState = MenuState.mainMenu;
            Time.timeScale = 1f;
        }
        else if (GUI.Button(new Rect(Screen.width * 0.5f, Screen.height - Screen.height * 0.2f, Screen.width * 0.25f, Screen.height * 0.2f), "Restart"))
        {
            briefingPage = 0;
            // Reloads the current scene by build index without touching menuState, so it stays
            // pause and the reloaded level opens on its briefing again.
            CoCGameState.loadNewLevel(Application.loadedLevel);
            Time.timeScale = 1f;
        }
        else if (GUI.Button(new Rect(Screen.width * 0.75f, Screen.height - Screen.height * 0.2f, Screen.width * 0.25f, Screen.height * 0.2f), "Options"))
        {
            // Options is drawn over the paused level with the time scale still 0, and its Back
            // returns here through prevState.
            prevState = MenuState.pause;
            menuState = MenuState.options;
        }

        // The bar moves 0.015 times speed per call, which is 0.225 px with speed 15. It jumps back
        // to the top once past 77% of the height: 369.6 px on a 480 px screen, about 1643 calls
        // per sweep. It moves per call, so the frozen game clock does not stop it.
        if (off < Screen.height * 0.77f)
        {
            off += 0.015f * speed;
        }
        else
        {
            off = 0;
        }
        GUI.DrawTexture(new Rect(0, off, Screen.width, 10), objectiveScanBar);
    }

    /// <summary>
    /// Plane picker used in two places: before a level, when menuState is planeSelection, and as
    /// the airplane viewer from extras. The title and the Back target depend on which state is
    /// active, and Start Mission appears only before a level. Each pick calls airplane.selectMesh.
    /// The first two planes are open in both versions. The other four open only in the full
    /// version; otherwise they open the purchase screen, with No returning to plane selection.
    /// </summary>
    private void PlaneSelect()
    {
        GUI.contentColor = Color.black;
        if (menuState == MenuState.planeSelection)
        {
            GUI.Label(new Rect(Screen.width * 0.4f, 0, Screen.width * 0.3f, Screen.height), "-- Plane Select --");
        }
        else if(menuState == MenuState.extras)
        {
            GUI.Label(new Rect(Screen.width * 0.4f, 0, Screen.width * 0.5f, Screen.height), "-- Unlocked Planes --");
        }

        GUI.backgroundColor = new Color(0, 0, 0, 0.5f);
        GUI.contentColor = textColor;

        if (GUI.Button(new Rect(planeButtonL[0], psButtonT, planeButtonW, planeButtonH), "F22"))
        {
            airplane.selectMesh(AirplaneMesh.F22);
        }
        else if (GUI.Button(new Rect(planeButtonL[1], psButtonT, planeButtonW, planeButtonH), "F35"))
        {
            airplane.selectMesh(AirplaneMesh.F35);
        }
        else if (GUI.Button(new Rect(0, planeButtonT, planeButtonW * 2, planeButtonH), "Back"))
        {
            // Before a level, Back returns to Difficulty for campaign and to the mode's level list
            // otherwise; GameMode.none matches no case and stays here. From extras, Back clears
            // extraState to show the extras list again.
            if(menuState == MenuState.planeSelection)
            {
                switch (gameMode)
                {
                    case GameMode.campaign:
                        menuState = MenuState.difficulty;
                        break;
                    case GameMode.survival:
                    case GameMode.timeTrial:
                    case GameMode.endurance:
                        menuState = MenuState.levelSelect;
                        break;
                }
            }
            else if(menuState == MenuState.extras)
            {
                extraState = ExtrasMenu.none;
                menuState = MenuState.extras;
            }
        }

        if(menuState == MenuState.planeSelection)
        {
            // Start Mission fills the bottom-right two columns, opposite Back. It sets the gPause
            // game state and hides the menu, then loads the scene named by levelToLoad.
            if (GUI.Button(new Rect(planeButtonL[4], planeButtonT, planeButtonW * 2, planeButtonH), "Start Mission"))
            {
                CoCGameState.gameState = CoCGameState.GameState.gPause;
                menuState = MenuState.none;
                CoCGameState.loadNewLevel(levelToLoad);
            }
        }
        
        // Grey marks the four locked planes in the free version, and the color stays set for the
        // rest of this call.
        if(!isFullVersion)
        {
            GUI.contentColor = Color.grey;
        }

        if (GUI.Button(new Rect(planeButtonL[2], psButtonT, planeButtonW, planeButtonH), "F15"))
        {
            if(isFullVersion)
            {
                airplane.selectMesh(AirplaneMesh.F15);
            }
            else
            {
                prevState = MenuState.planeSelection;
                menuState = MenuState.buyNow;
            }
        }
        else if (GUI.Button(new Rect(planeButtonL[3], psButtonT, planeButtonW, planeButtonH), "J20"))
        {
            if (isFullVersion)
            {
                airplane.selectMesh(AirplaneMesh.J20);
            }
            else
            {
                prevState = MenuState.planeSelection;
                menuState = MenuState.buyNow;
            }
        }

        else if (GUI.Button(new Rect(planeButtonL[4], psButtonT, planeButtonW, planeButtonH), "PAK"))
        {
            if (isFullVersion)
            {
                airplane.selectMesh(AirplaneMesh.PAK);
            }
            else
            {
                prevState = MenuState.planeSelection;
                menuState = MenuState.buyNow;
            }
        }

        else if (GUI.Button(new Rect(planeButtonL[5], psButtonT, planeButtonW, planeButtonH), "SU47"))
        {
            if (isFullVersion)
            {
                airplane.selectMesh(AirplaneMesh.SU47);
            }
            else
            {
                prevState = MenuState.planeSelection;
                menuState = MenuState.buyNow;
            }
        }
    }

    /// <summary>
    /// Two layouts. Campaign, time trial and endurance share a screen with a random tip. Survival
    /// shows the scores passed in through EnduranceValues. GameMode.none draws nothing. Every
    /// button loads a scene through CoCGameState.loadNewLevel and sets menuState to none.
    /// </summary>
    private void GameOverGUI()
    {
        if (gameMode == GameMode.campaign || gameMode == GameMode.timeTrial || gameMode == GameMode.endurance)
        {
            string output = string.Empty;

            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), gameOver1);

            if (tips == 0)
            {
                // Random.Range with integer bounds excludes the upper bound, so the tip index runs
                // from 1 to 13, one per case below. It is drawn once and kept, because OnGUI runs
                // many times while this screen is up.
                tips = UnityEngine.Random.Range(1, 14);
            }

            switch (tips)
            {
                case 1:
                    output = "DON'T CRASH!!!!!!!!!!";
                    break;
                case 2:
                    output = "Remember to roll to dodge missiles";
                    break;
                case 3:
                    output = "When all objectives are destroyed, land to complete the mission";
                    break;
                case 4:
                    output = "Hit pause if you need to see what the objectives are";
                    break;
                case 5:
                    output = "Make sure the throttle is at max when taking off";
                    break;
                case 6:
                    output = "When landing, remember to throttle down";
                    break;
                case 7:
                    output = "Swipe with one finger from the center of the screen (left or right) to do a barrel roll";
                    break;
                case 8:
                    output = "When dogfighting, slow down to keep track of the enemy";
                    break;
                case 9:
                    output = "Hold the boost button to gain a increase in speed";
                    break;
                case 10:
                    output = "If you're going too slow, the speed will turn orange";
                    break;
                case 11:
                    output = "Distance to the ground is indicated by the altitude color";
                    break;
                case 12:
                    output = "A green/shield icon represents the objective you need to defend or not destroy";
                    break;
                case 13:
                    output = "A sword icon represents the objective you need to destroy";
                    break;
            }

            GUI.Label(new Rect(Screen.width * 0.15f, Screen.height * 0.5f, Screen.width * 0.7f, Screen.height), "Tips: " + output);

            if (GUI.Button(new Rect(Screen.width * 0.2f, Screen.height * 0.8f, Screen.width * 0.3f, Screen.height * 0.2f), "Main Menu"))
            {
                CoCGameState.loadNewLevel("Menu");
                // This Main Menu sets menuState to none and the game state to gMainMenu. The pause
                // screen's Main Menu instead sets menuState to mainMenu.
                menuState = MenuState.none;
                CoCGameState.gameState = CoCGameState.GameState.gMainMenu;
                this.tips = 0;
            }

            else if (GUI.Button(new Rect(Screen.width * 0.6f, Screen.height * 0.8f, Screen.width * 0.3f, Screen.height * 0.2f), "Retry"))
            {
                // Retry reloads CoCGameState.previousLevel in the gPause state. Resetting tips
                // lets the next game over pick a fresh tip.
                CoCGameState.loadNewLevel(CoCGameState.previousLevel);
                menuState = MenuState.none;
                CoCGameState.gameState = CoCGameState.GameState.gPause;
                this.tips = 0;
            }
        }

        if (gameMode == GameMode.survival)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background);
            // Positions use integer division of the screen size. On 800x480 the left labels start
            // at x 200 and the values at x 480, with rows at y 48, 96 and 160.
            GUI.Label(new Rect((Screen.width / 2) - (Screen.width / 4), Screen.height / 10, Screen.width / 2, Screen.height / 8), "Game Over");
            GUI.Label(new Rect((Screen.width / 2) - (Screen.width / 4), Screen.height / 5, Screen.width / 4, Screen.height / 8), "Your Score:");
            GUI.Label(new Rect((Screen.width / 2) + (Screen.width / 10), Screen.height / 5, Screen.width / 6, Screen.height / 8), e_CurrentScore.ToString());
            GUI.Label(new Rect((Screen.width / 2) - (Screen.width / 4), Screen.height / 3, Screen.width / 4, Screen.height / 8), "High Score:");
            GUI.Label(new Rect((Screen.width / 2) + (Screen.width / 10), Screen.height / 3, Screen.width / 6, Screen.height / 8), e_HighScore.ToString());

            // Restart and Menu are separate if statements, not a chain, and each sets the game
            // state and hides the menu before loading. Restart reloads CoCGameState.previousLevel,
            // like Retry above.
            if (GUI.Button(new Rect(10, Screen.height - Screen.height / 5 - 10, Screen.width / 3, Screen.height / 5), "Restart"))
            {
                CoCGameState.gameState = CoCGameState.GameState.gPause;
                menuState = MenuState.none;
                CoCGameState.loadNewLevel(CoCGameState.previousLevel);
            }
            if (GUI.Button(new Rect((2 * Screen.width / 3) - 10, Screen.height - Screen.height / 5 - 10, Screen.width / 3, Screen.height / 5), "Menu"))
            {
                CoCGameState.gameState = CoCGameState.GameState.gMainMenu;
                menuState = MenuState.none;
                CoCGameState.loadNewLevel("Menu");
            }
        }
    }

    /// <summary>
    /// Chooses between the background and text color pickers by setting colorState, which OnGUI
    /// reads under extras; Back clears extraState.
    /// </summary>
    private void ColorOptions()
    {
        GUI.contentColor = Color.black;
        GUI.backgroundColor = new Color(0, 0, 0, 0);
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "-- Color Options --");

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), currentMenuBackground);

        GUI.backgroundColor = new Color(0, 0, 0, 0.1f);
        GUI.contentColor = textColor;

        if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[0], menuButtonW, menuButtonH), "Menu Colors"))
        {
            colorState = ColorState.menu;
        }
        else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[1], menuButtonW, menuButtonH), "Text Color"))
        {
            colorState = ColorState.text;
        }
        else if (GUI.Button(new Rect(menuButtonL[1], menuButtonT[3], menuButtonW, menuButtonH), "Back"))
        {
            extraState = ExtrasMenu.none;
        }
    }

    /// <summary>
    /// Applies the chosen background at once, so the next GUI pass already draws it, and saves its
    /// index under menuColor. The indexes 0 to 6 must stay in step with the switch in Start, which
    /// turns them back into textures at startup.
    /// </summary>
    private void MenuColorSelection()
    {
        GUI.contentColor = Color.black;
        GUI.backgroundColor = new Color(0, 0, 0, 0);
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "-- Menu Color --");

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), currentMenuBackground);

        GUI.backgroundColor = new Color(0, 0, 0, 0.1f);
        GUI.contentColor = textColor;

        if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[0], menuButtonW, menuButtonH), "Blue"))
        {
            currentMenuBackground = menuBackgroundBlue;
            PlayerPrefs.SetInt("menuColor", 0);
        }
        else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[1], menuButtonW, menuButtonH), "Green"))
        {
            currentMenuBackground = menuBackgroundGreen;
            PlayerPrefs.SetInt("menuColor", 1);
        }
        else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[2], menuButtonW, menuButtonH), "Orange"))
        {
            currentMenuBackground = menuBackgroundOrange;
            PlayerPrefs.SetInt("menuColor", 2);
        }
        else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[3], menuButtonW, menuButtonH), "Purple"))
        {
            currentMenuBackground = menuBackgroundPurple;
            PlayerPrefs.SetInt("menuColor", 3);
        }
        else if (GUI.Button(new Rect(menuButtonL[1], menuButtonT[0], menuButtonW, menuButtonH), "Red"))
        {
            currentMenuBackground = menuBackgroundRed;
            PlayerPrefs.SetInt("menuColor", 4);
        }
        else if (GUI.Button(new Rect(menuButtonL[1], menuButtonT[1], menuButtonW, menuButtonH), "Teal"))
        {
            currentMenuBackground = menuBackgroundTeal;
            PlayerPrefs.SetInt("menuColor", 5);
        }
        else if (GUI.Button(new Rect(menuButtonL[1], menuButtonT[2], menuButtonW, menuButtonH), "Yellow"))
        {
            currentMenuBackground = menuBackgroundYellow;
            PlayerPrefs.SetInt("menuColor", 6);
        }
        else if (GUI.Button(new Rect(menuButtonL[1], menuButtonT[3], menuButtonW, menuButtonH), "Back"))
        {
            colorState = ColorState.none;
        }
    }

    /// <summary>
    /// Works like the background picker for textColor. It saves the indexes 0 to 6 under textColor,
    /// which Start maps back to the same colors, and the buttons take the new color on the next
    /// pass.
    /// </summary>
    private void TextColorSelection()
    {
        GUI.contentColor = Color.black;
        GUI.backgroundColor = new Color(0, 0, 0, 0);
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "-- Text Color --");

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), currentMenuBackground);

        GUI.backgroundColor = new Color(0, 0, 0, 0.1f);
        GUI.contentColor = textColor;

        if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[0], menuButtonW, menuButtonH), "Black"))
        {
            textColor = Color.black;
            PlayerPrefs.SetInt("textColor", 0);
        }
        else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[1], menuButtonW, menuButtonH), "Green"))
        {
            textColor = Color.green;
            PlayerPrefs.SetInt("textColor", 1);
        }
        else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[2], menuButtonW, menuButtonH), "Blue"))
        {
            textColor = Color.blue;
            PlayerPrefs.SetInt("textColor", 2);
        }
        else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[3], menuButtonW, menuButtonH), "Red"))
        {
            textColor = Color.red;
            PlayerPrefs.SetInt("textColor", 3);
        }
        else if (GUI.Button(new Rect(menuButtonL[1], menuButtonT[0], menuButtonW, menuButtonH), "White"))
        {
            textColor = Color.white;
            PlayerPrefs.SetInt("textColor", 4);
        }
        else if (GUI.Button(new Rect(menuButtonL[1], menuButtonT[1], menuButtonW, menuButtonH), "Magenta"))
        {
            textColor = Color.magenta;
            PlayerPrefs.SetInt("textColor", 5);
        }
        else if (GUI.Button(new Rect(menuButtonL[1], menuButtonT[2], menuButtonW, menuButtonH), "Yellow"))
        {
            textColor = Color.yellow;
            PlayerPrefs.SetInt("textColor", 6);
        }
        else if (GUI.Button(new Rect(menuButtonL[1], menuButtonT[3], menuButtonW, menuButtonH), "Back"))
        {
            colorState = ColorState.none;
        }
    }

    /// <summary>
    /// Each button stores the wanted level, clears extraState and switches to the pleaseWait
    /// screen, which applies the level and returns to prevState. The labels differ from the level
    /// names: Very Low is Fastest, Low is Fast, Good is Simple, High is Good, Very High is
    /// Beautiful and Ultra High is Fantastic.
    /// </summary>
    private void ShowQualitySettings()
    {
        GUI.contentColor = Color.black;
        GUI.backgroundColor = new Color(0, 0, 0, 0);
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "-- Quality Setting --");

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), currentMenuBackground);

        GUI.backgroundColor = new Color(0, 0, 0, 0.1f);
        GUI.contentColor = textColor;

        if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[0], menuButtonW, menuButtonH), "Very Low"))
        {
            menuState = MenuState.pleaseWait;
            extraState = ExtrasMenu.none;
            wantedQualityLevel = QualityLevel.Fastest;
            // Invoke calls a method of this component by name after the delay, measured in scaled
            // game time.
            Invoke("GoToWantedQuality", 0.5f);
        }

        if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[1], menuButtonW, menuButtonH), "Low"))
        {
            menuState = MenuState.pleaseWait;
            extraState = ExtrasMenu.none;
            wantedQualityLevel = QualityLevel.Fast;
            Invoke("GoToWantedQuality", 0.5f);
        }

        if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[2], menuButtonW, menuButtonH), "Good"))
        {
            menuState = MenuState.pleaseWait;
            extraState = ExtrasMenu.none;
            wantedQualityLevel = QualityLevel.Simple;
            Invoke("GoToWantedQuality", 0.5f);
        }

        if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[3], menuButtonW, menuButtonH), "High"))
        {
            menuState = MenuState.pleaseWait;
            extraState = ExtrasMenu.none;
            wantedQualityLevel = QualityLevel.Good;
            Invoke("GoToWantedQuality", 0.5f);
        }

        if (GUI.Button(new Rect(menuButtonL[1], menuButtonT[0], menuButtonW, menuButtonH), "Very High"))
        {
            menuState = MenuState.pleaseWait;
            extraState = ExtrasMenu.none;
            wantedQualityLevel = QualityLevel.Beautiful;
            Invoke("GoToWantedQuality", 0.5f);
        }

        if (GUI.Button(new Rect(menuButtonL[1], menuButtonT[1], menuButtonW, menuButtonH), "Ultra High"))
        {
            menuState = MenuState.pleaseWait;
            extraState = ExtrasMenu.none;
            wantedQualityLevel = QualityLevel.Fantastic;
            Invoke("GoToWantedQuality", 1f);
        }
        else if (GUI.Button(new Rect(menuButtonL[1], menuButtonT[3], menuButtonW, menuButtonH), "Back"))
        {
            // Back restores prevState: extras when entered from the Extras list, or options when
            // entered from Options. Clearing extraState means a later visit to extras starts at
            // the list.
            menuState = prevState;
            extraState = ExtrasMenu.none;
        }


    }

    /// <summary>
    /// In-game options opened from the pause screen. prevState is forced to pause on every draw, so
    /// Back always returns to the briefing. Calibrate and Graphic Quality then overwrite prevState
    /// with options and switch to extras, where Options is no longer drawn, so their Back buttons
    /// return here.
    /// </summary>
    void Options()
    {
        GUI.contentColor = Color.black;
        GUI.backgroundColor = new Color(0, 0, 0, 0);
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "-- Options --");

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), currentMenuBackground);

        GUI.backgroundColor = new Color(0, 0, 0, 0.1f);
        GUI.contentColor = textColor;

        prevState = MenuState.pause;

        string aimAssistText;

        if (aimAssist == false)
        {
            aimAssistText = "Turn Aim Assist on";
        }
        else
        {
            aimAssistText = "Turn Aim Assist off";
        }

        // Each toggle flips the static value and saves it as 0 or 1 under the key Start reads, so
        // the choice holds across runs. The label shows the action the next press will take.
        if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[0], Screen.width * 0.5f, menuButtonH), aimAssistText))
        {
            if (aimAssist == true)
            {
                aimAssist = false;
                PlayerPrefs.SetInt("AimAssist", 0);
            }
            else
            {
                aimAssist = true;
                PlayerPrefs.SetInt("AimAssist", 1);
            }
        }


        string measurementType;
        if (metric == false)
        {
            measurementType = "Use Metric";
        }
        else
        {
            measurementType = "Use Standard";
        }

        // The metric button starts an else-if chain with the remaining buttons, so a metric click
        // skips them for that event. The aim assist button above is independent of the chain.
        if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[1], Screen.width * 0.5f, menuButtonH), measurementType))
        {
            if (metric == false)
            {
                metric = true;
                PlayerPrefs.SetInt("Metric", 1);
            }
            else
            {
                metric = false;
                PlayerPrefs.SetInt("Metric", 0);
            }
        }

        else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[2], Screen.width * 0.5f, menuButtonH), "Calibrate"))
        {
            menuState = MenuState.extras;
            extraState = ExtrasMenu.eCalibration;
            prevState = MenuState.options;
        }

        else if (GUI.Button(new Rect(menuButtonL[0], menuButtonT[3], Screen.width * 0.5f, menuButtonH), "Graphic Quality"))
        {
            menuState = MenuState.extras;
            extraState = ExtrasMenu.eQualitySettings;
            prevState = MenuState.options;
        }

        else if (GUI.Button(new Rect(Screen.width * 0.63f, menuButtonT[3], Screen.width * 0.24f, menuButtonH), "Back"))
        {
            menuState = prevState;
        }
    }

    /// <summary>
    /// Purchase prompt opened by the locked buttons. Yes opens the purchase page and stays here. No
    /// returns to prevState, so the next screen is whatever the opening screen last stored there.
    /// </summary>
    void BuyFullVersion()
    {
        GUI.contentColor = Color.white;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background);

        GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "What you have selected is restricted to the full version\n\nDo you want to buy the full version?");

        if (GUI.Button(new Rect(menuButtonL[0], levelButtonT[4], menuButtonW, menuButtonH), "Yes"))
        {
            Application.OpenURL("https://market.android.com/search?q=covert+ops%3A+condor+full&so=1&c=apps");
        }
        else if (GUI.Button(new Rect(menuButtonL[1], levelButtonT[4], menuButtonW, menuButtonH), "No"))
        {
            menuState = prevState;
        }
    }

    /// <summary>
    /// Takes the current accelerometer reading as the neutral tilt: the large touch button stores
    /// Input.acceleration in MoveAirplane.accelCalibrated. Back returns to prevState, either extras
    /// or options, and clears extraState.
    /// </summary>
    void Calibrate()
    {
        GUI.contentColor = Color.black;
        GUI.backgroundColor = new Color(0, 0, 0, 0);

        GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "Hold your phone where you wish to have the center of your horizon");
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), currentMenuBackground);

        GUI.backgroundColor = new Color(0, 0, 0, 0.1f);
        GUI.contentColor = textColor;

        if (GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.2f, Screen.width * 0.5f, Screen.height * 0.4f), "Touch here to calibrate"))
        {
            MoveAirplane.accelCalibrated = Input.acceleration;
        }
        else if (GUI.Button(new Rect(menuButtonL[1], menuButtonT[3], menuButtonW, menuButtonH), "Back"))
        {
            menuState = prevState;
            extraState = ExtrasMenu.none;
        }
    }

    /// <summary>
    /// Yes calls Application.Quit, which has no effect in the editor. No goes back to the main
    /// menu, the only screen that opens this one.
    /// </summary>
    private void QuitConfirmation()
    {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background);
        GUI.contentColor = Color.white;
        GUI.Label(new Rect(0, 0, Screen.width * 0.5f, Screen.height), "Do you want to quit?");

        if (GUI.Button(new Rect(menuButtonL[0], levelButtonT[4], menuButtonW, menuButtonH), "Yes"))
        {
            Application.Quit();
        }
        else if (GUI.Button(new Rect(menuButtonL[1], levelButtonT[4], menuButtonW, menuButtonH), "No"))
        {
            menuState = MenuState.mainMenu;
        }
    }

    /// <summary>
    /// Static entry point for survival scores. The values stay in static fields until the next call
    /// and are printed by GameOverGUI's survival layout.
    /// </summary>
    public static void EnduranceValues(int current, int high)
    {
        e_CurrentScore = current;
        e_HighScore = high;
    }

    /// <summary>
    /// Holds the wait screen for a few GUI calls before changing quality. Once the change applies,
    /// it sets QualitySettings.currentLevel, saves the level's name under the key Awake reads, and
    /// returns to prevState.
    /// </summary>
    private void PleaseWait()
    {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background);

        GUI.Label(new Rect(Screen.width * 0.25f, Screen.height * 0.45f, Screen.width * 0.5f, Screen.height), "Applying settings, \nplease wait . . .");

        if (!isSet)
        {
            // count is tested before it is incremented, so this block runs on the fifth call
            // (count 0 to 4) and resets count for the next change.
            if (count++ >= 4)
            {
                isSet = true;
                count = 0;
                QualitySettings.currentLevel = wantedQualityLevel;
                PlayerPrefs.SetString("QualityLevel", wantedQualityLevel.ToString());
                menuState = prevState;
                isSet = false;
            }
        }
    }

    /// <summary>
    /// Screens chosen in OnGUI; none draws nothing.
    /// </summary>
    public enum MenuState
    {
        none, mainMenu, gameModes, credits, extras, difficulty, levelSelect, pause, planeSelection, missionComplete, gameOver, buyNow, options, quitConfirmation, pleaseWait

    }

    /// <summary>
    /// Sub-screens of the extras state; none shows the extras list.
    /// </summary>
    public enum ExtrasMenu
    {
        none, eDisplayAirplanes, ePractice, eQualitySettings, eHighScore, eCalibration, eTips, eColor
    }

    /// <summary>
    /// none is the default of the static gameMode field, so no mode is set until GameModes or
    /// Practice assigns one.
    /// </summary>
    public enum GameMode
    {
        none, campaign, survival, timeTrial, endurance
    }

    /// <summary>
    /// Score table shown under the high score sub-screen; none shows the mode chooser.
    /// </summary>
    public enum HighScoreState
    {
        none, campaign, survival, timeTrial, endurance
    }

    /// <summary>
    /// Picker shown under the color options sub-screen; none shows the choice between menu and text
    /// colors.
    /// </summary>
    public enum ColorState
    {
        none, menu, text
    }
}
