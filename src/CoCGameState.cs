/*
 * Tracks the flow of a level and the player's kill tallies in static state that other scripts
 * change through static methods. Awake copies the inspector objective counts into statics and
 * clears the tallies. While no menu is open, Update drives the state machine, checking win and
 * loss in campaign mode and opening menus. OnGUI shows timed messages and target markers.
 * Registered targets are pruned and sorted by camera depth every second and every play frame, and
 * RenderTargets draws them in that order. Level changes go through loadNewLevel, which carries a
 * loading screen across the load and clears the tallies.
 */
using UnityEngine;

public class CoCGameState : MonoBehaviour
{
    public enum GameState
    {
        gMainMenu,
        gPlay,
        gPause,
        gMissionComplete,
		gCinematic,
        gGameOver 
    }

    public enum Difficulty
    {
        easy,
        medium,
        hard
    }

    /// <summary>
    /// Static, so it keeps its value across scene loads; Start reads it to decide whether to record
    /// previousLevel.
    /// </summary>
    public static GameState gameState;
    public static Difficulty difficulty = Difficulty.medium;

    /// <summary>
    /// Inspector counts for this level; Awake copies them into the static fields that the static
    /// kill handlers compare against.
    /// </summary>
    public int ObjectivesToDestroy;
    public int ObjectivesToDefend;

    /// <summary>
    /// Seconds each message stays up. The warning and destroyed timers are restored after each
    /// showing, but completeMsgTimer only counts down, so the completion text appears once per
    /// scene.
    /// </summary>
    public float completeMsgTimer = 10.0f;
    public float defendWarningTimer = 10.0f;
    public float destroyedMsgTimer = 5.0f;

    public static bool allObjectivesDestroyed = false;
    public static bool allDefensesDestroyed = false;
    public static bool displayDestMsg = false;
    public static bool displayWarningMsg = false;
    public static bool isFullVersion;

    public static string previousLevel;

    public Object loadingScreenObject;

    //target display members
    public static int currentHighTargetsOnScreen = 0;
    public static int currentLowTargetsOnScreen = 0;
    /// <summary>
    /// Caps on how many high and low priority markers RenderTargets draws in one pass.
    /// </summary>
    private static int maxHighTargetsOnScreen = 10;
    private static int maxLowTargetsOnScreen = 5;
    public static EnemySpawner enemySpawner = null;

    public static int objectivesToDestroy;
    public static int objectivesToDefend;

    public static int objectivesDestroyed = 0;
    private static int defensesDestroyed = 0;
    private static int airplanesDestroyed = 0;
    private static int boatsDestroyed = 0;
    private static int turretsDestroyed = 0;

    public static int finalObj = 0;
    public static int finalAirPlanes = 0;
    public static int finalBoats = 0;
    public static int finalTurrets = 0;
    public static int finalScore = 0;

    //mark - target display variables
    private static HealthBehaviour[] displayableTargets;

    /// <summary>
    /// Live targets ordered by camera depth, rebuilt by FindClosestObjects; it can end in null
    /// slots left by entries dropped during that pass.
    /// </summary>
    private static HealthBehaviour[] sortedTargetList;

    /// <summary>
    /// Number of filled slots at the front of displayableTargets. addTarget appends at this index,
    /// and FindClosestObjects lowers it as it drops dead entries.
    /// </summary>
    private static int numOfHlthBhvrs = 0;
    private HealthBehaviour hd;

    private float defendWarningCount;
    private float destMsgCountdown;

    /// <summary>
    /// Static copies, so the static loadNewLevel can instantiate the prefab; the created copy
    /// survives the load and the next scene's Start destroys it.
    /// </summary>
    private static Object loadingScreen;
    private static Object createdLoadingScreen;

    /// <summary>
    /// Clears every tally, flag and final score and empties the target registry by zeroing its
    /// count. gameState, difficulty and the objective targets are left as they are.
    /// </summary>
    public static void reset()
    {
        allObjectivesDestroyed = false;
        allDefensesDestroyed = false;
        displayDestMsg = false;
        displayWarningMsg = false;
        objectivesDestroyed = 0;
        defensesDestroyed = 0;
        airplanesDestroyed = 0;
        boatsDestroyed = 0;
        turretsDestroyed = 0;
        numOfHlthBhvrs = 0;
        finalObj = 0;
        finalAirPlanes = 0;
        finalBoats = 0;
        finalTurrets = 0;
        finalScore = 0;
    }

    void Start()
    {
        // Skipped while the state is gGameOver, as it is when a loss loads the game-over scene, so
        // previousLevel keeps naming the level that was played.
        if (gameState != GameState.gGameOver) previousLevel = Application.loadedLevelName;
        if (createdLoadingScreen) Destroy(createdLoadingScreen);
    }

    void Awake()
    {
        print(Application.loadedLevelName);

        // A new registry for each scene with room for 100 targets; entries from the previous scene
        // are dropped.
        displayableTargets = new HealthBehaviour[100];
        loadingScreen = loadingScreenObject;
        GameObject level = GameObject.FindGameObjectWithTag("Respawn");
        if (level != null) enemySpawner = level.GetComponent<EnemySpawner>();
        objectivesToDestroy = ObjectivesToDestroy;
        objectivesToDefend = ObjectivesToDefend;
        destMsgCountdown = destroyedMsgTimer;
        defendWarningCount = defendWarningTimer;
        reset();
        // Starts at once and repeats every second, in every state; during play Update also calls
        // it every frame.
        InvokeRepeating("FindClosestObjects", 0.0f, 1.0f);
    }

    void Update()
    {
        // The state machine runs only while no menu is open; the cases that set a menu state stop
        // it until menuState is none again.
        if (MenuManager.menuState == MenuManager.MenuState.none)
        {
            switch (gameState)
            {
                case GameState.gMainMenu:
					MenuManager.menuState = MenuManager.MenuState.mainMenu;
                    break;

                case GameState.gPlay:
                    Screen.sleepTimeout = 0.0f;
                    InGame();
                    FindClosestObjects();
                    break;

                case GameState.gPause:
                    Screen.sleepTimeout = 10.0f;
					MenuManager.menuState = MenuManager.MenuState.pause;
                    break;

                case GameState.gMissionComplete:
                    // Scores are computed and saved in the same frame the mission-complete menu is
                    // opened.
                    MissionComplete();
					MenuManager.menuState = MenuManager.MenuState.missionComplete;

                    break;

                case GameState.gGameOver:
					MenuManager.menuState = MenuManager.MenuState.gameOver;
                    // Tallies and final scores are cleared on game over.
                    reset();
                    break;

				case GameState.gCinematic:
					Time.timeScale = 1.0f;
					break;
            }
        }
    }

    /*----------------------------------------------------------------- Driving GUIs ------------------------------------------------------------------------*/

    void OnGUI()
    {
        GUI.depth = 0; //put everything at forefront
        GUI.contentColor = Color.black;
        // Only one message shows at a time, in this order: completion, then defense warning, then
        // objective destroyed.
        if (allObjectivesDestroyed)
        {
            completeMsgTimer -= Time.deltaTime;
            if (completeMsgTimer > 0)
                GUI.Label(new Rect(Screen.width / 3, Screen.height / 3, Screen.width / 2, Screen.height / 2), "All Objectives Destroyed");
        }

        else if (displayWarningMsg)
        {
            GUI.Label(new Rect(Screen.width / 4, Screen.height / 3, Screen.width / 2, Screen.height / 2), "Warning - Your Objective is Under Attack");

            defendWarningCount -= Time.deltaTime;

            // After the warning has shown for defendWarningTimer seconds of summed frame time, the
            // countdown is restored and the flag cleared, ready for the next defenseDestroyed.
            if (defendWarningCount <= 0)
            {
                defendWarningCount = defendWarningTimer;
                displayWarningMsg = false;
            }
        }

        else if (displayDestMsg)
        {
            GUI.Label(new Rect(Screen.width / 3, Screen.height / 3, Screen.width / 2, Screen.height / 2), "Objective Destroyed");
            destMsgCountdown -= Time.deltaTime;

            if (destMsgCountdown <= 0)
            {
                destMsgCountdown = destroyedMsgTimer;
                displayDestMsg = false;
            }
        }

        if (gameState == GameState.gPlay)
        {
            RenderTargets();
        }
    }

    /*------------------------------------------------------------------- In Game ---------------------------------------------------------------------------*/

    private void InGame()
    {

		// Win and loss are checked only in campaign mode; survival endings come from
		// EnduranceSpawner and CrashSensor.
		if (MenuManager.gameMode == MenuManager.GameMode.campaign)
		{

	        //switch the counter to true when the total objectives are destroyed
	        if (objectivesDestroyed >= objectivesToDestroy)
	        {
	            allObjectivesDestroyed = true;
	        }
	        //if there are more than 0 objectives to defends and the amount still standing are 0, set defense objective to true
	        if (objectivesToDefend > 0 && defensesDestroyed >= objectivesToDefend)
	        {
	            allDefensesDestroyed = true;
	        }

	        // Winning needs every objective down, the defenses not all lost, and the plane landed
	        // at or below landing speed.
	        if (allObjectivesDestroyed && !allDefensesDestroyed && LandingSensor.isLanded && Throttle.speed <= Throttle.landingSpeed) gameState = GameState.gMissionComplete;

	        // Checked after the win test, so a loss replaces a gMissionComplete set in the same
	        // call.
	        if (allDefensesDestroyed) //defenses destroyed, lose game
	        {
	            gameState = GameState.gGameOver;
	            loadNewLevel("GameOver");
	        }

	        else if (allObjectivesDestroyed)//win level
	        {
				// On Map_3 without the full version, or Map_6 with it, clearing the objectives
				// goes straight to the cinematic without landing, replacing any gMissionComplete
				// set above.
				if (Application.loadedLevelName == "Map_3" && !MenuManager.isFullVersion) //if we are on world 3
				{
					gameState = GameState.gCinematic;
					loadNewLevel("Cinematic");
				}
				else if(Application.loadedLevelName == "Map_6" && MenuManager.isFullVersion)
				{
					gameState = GameState.gCinematic;
					loadNewLevel("Cinematic");
				}
	        }
		}
    }

    /// <summary>
    /// Instantiates the loading screen, keeps it alive across the load with DontDestroyOnLoad, then
    /// empties the registry and clears the tallies. Unlike the string overload, this one leaves
    /// EnemySpawner.spawnEnemies unchanged.
    /// </summary>
    public static void loadNewLevel(int loadLevel)
    {
        createdLoadingScreen = Instantiate(loadingScreen);
        numOfHlthBhvrs = 0;
        DontDestroyOnLoad(createdLoadingScreen);
        Application.LoadLevel(loadLevel);
        reset();
    }

    public static void loadNewLevel(string loadLevel)
    {
        // Stops enemy spawning before the load.
        EnemySpawner.spawnEnemies = false;
        createdLoadingScreen = Instantiate(loadingScreen);
        numOfHlthBhvrs = 0;
        DontDestroyOnLoad(createdLoadingScreen);
        Application.LoadLevel(loadLevel);
        reset();
    }

    /// <summary>
    /// numOfHlthBhvrs must stay below 100, the array size set in Awake.
    /// </summary>
    public static void addTarget(HealthBehaviour obj)
    {
        displayableTargets[numOfHlthBhvrs] = obj;
        numOfHlthBhvrs++;
    }

    private void MissionComplete()
    {
        // Example: 3 objectives, 2 airplanes, 1 boat and 4 turrets give 300 + 200 + 50 + 40 = 590.
        int objectivesWorth = 100, airplaneWorth = 100, boatWorth = 50, turretWorth = 10;
        finalObj = objectivesDestroyed * objectivesWorth;
        finalAirPlanes = airplanesDestroyed * airplaneWorth;
        finalBoats = boatsDestroyed * boatWorth;
        finalTurrets = turretsDestroyed * turretWorth;
        finalScore = finalObj + finalAirPlanes + finalBoats + finalTurrets;

        // Keeps the best score per map under a "GameState Map_N" key. PlayerPrefs.GetInt returns 0
        // for a missing key, so the first positive score is stored. Any other level name saves
        // nothing.
        switch (Application.loadedLevelName)
        {
			
			case "Map_1":
				if(finalScore > PlayerPrefs.GetInt("GameState Map_1"))
				{
	                PlayerPrefs.SetInt("GameState Map_1", finalScore);
				}
				break;
			case "Map_2":
				if(finalScore > PlayerPrefs.GetInt("GameState Map_2"))
				{
	                PlayerPrefs.SetInt("GameState Map_2", finalScore);
				}
				break;
			case "Map_3":
				if(finalScore > PlayerPrefs.GetInt("GameState Map_3"))
				{
	                PlayerPrefs.SetInt("GameState Map_3", finalScore);
				}
				break;
			case "Map_4":
				if(finalScore > PlayerPrefs.GetInt("GameState Map_4"))
				{
	                PlayerPrefs.SetInt("GameState Map_4", finalScore);
				}
				break;
			case "Map_5":
				if(finalScore > PlayerPrefs.GetInt("GameState Map_5"))
				{
	                PlayerPrefs.SetInt("GameState Map_5", finalScore);
				}
				break;
			case "Map_6":
				if(finalScore > PlayerPrefs.GetInt("GameState Map_6"))
				{
	                PlayerPrefs.SetInt("GameState Map_6", finalScore);
				}
				break;
			case "Map_7":
				if(finalScore > PlayerPrefs.GetInt("GameState Map_7"))
				{
	                PlayerPrefs.SetInt("GameState Map_7", finalScore);
				}
				break;
			case "Map_8":
				if(finalScore > PlayerPrefs.GetInt("GameState Map_8"))
				{
	                PlayerPrefs.SetInt("GameState Map_8", finalScore);
				}
				break;
			case "Map_9":
				if(finalScore > PlayerPrefs.GetInt("GameState Map_9"))
				{
	                PlayerPrefs.SetInt("GameState Map_9", finalScore);
				}
				break;
        }
    }

    //increments counter for objectives destroyed and either flags all objectives destroyed or shows the destroyed message
    public static void objectiveDestroyed()
    {
        // Example: with objectivesToDestroy 3, the first two calls show the destroyed message and
        // the third sets allObjectivesDestroyed.
        objectivesDestroyed++;
        if (objectivesDestroyed >= objectivesToDestroy)
        {
            allObjectivesDestroyed = true;
        }
        else
        {
            displayDestMsg = true;
        }
    }

    /// <summary>
    /// Counts every airplane kill for scoring, but forwards it to the level spawner only when that
    /// spawner's enemyType is airplane.
    /// </summary>
    public static void airplaneDestroyed()
    {
        airplanesDestroyed++;
        if (enemySpawner != null && enemySpawner.enemyType == EnemyType.airplane)
        {
            enemySpawner.enemyDestroyed();
        }
    }

    public static void boatDestroyed()
    {
        boatsDestroyed++;
        if (enemySpawner != null && enemySpawner.enemyType == EnemyType.boat)
        {
            enemySpawner.enemyDestroyed();
        }
    }

    public static void turretDestroyed()
    {
        turretsDestroyed++;
    }

    /// <summary>
    /// Each lost defense raises the warning, the last one too. The loss comes from
    /// defensesDestroyed reaching objectivesToDefend, after which InGame loads GameOver.
    /// </summary>
    public static void defenseDestroyed()
    {
        displayWarningMsg = true;
        defensesDestroyed++;
        if (defensesDestroyed >= objectivesToDefend)
        {
            allDefensesDestroyed = true;
        }
    }

    public static int getObjectivesDestroyed()
    {
        return objectivesDestroyed;
    }

    public static int getAirplanesDestroyed()
    {
        return airplanesDestroyed;
    }

    public static int getBoatsDestroyed()
    {
        return boatsDestroyed;
    }

    public static int getTurretsDestroyed()
    {
        return turretsDestroyed;
    }

    public static int getDefensesDestroyed()
    {
        return defensesDestroyed;
    }

    /// <summary>
    /// Drops dead or missing targets, projects the rest to screen space, then a selection sort puts
    /// the smallest positive camera depth first. Example: depths 5, -2, 3. The first pass picks 3,
    /// giving 3, -2, 5; the second picks 5 over -2, giving 3, 5, -2.
    /// </summary>
    private void FindClosestObjects()
    {
        Vector3[] screenPos;
        HealthBehaviour[] hold;
        // Sized before removals, so slots past cnt stay default: a zero depth that sorts last and
        // a null target that RenderTargets skips.
        screenPos = new Vector3[numOfHlthBhvrs];
        hold = new HealthBehaviour[numOfHlthBhvrs];
        int cnt = 0;
        for (int i = 0; i < numOfHlthBhvrs; i++)
        {
            if (displayableTargets[i] == null || displayableTargets[i].health <= 0)
            {
                // Swap-remove: the last entry fills the hole and the count shrinks; the slot is then
                // checked again for the entry moved into it.
                displayableTargets[i] = displayableTargets[numOfHlthBhvrs - 1];
                displayableTargets[numOfHlthBhvrs -= 1] = null;
                i--;
                continue;
            }
            screenPos[cnt] = displayableTargets[i].cam.WorldToScreenPoint(displayableTargets[i].transform.position);
            hold[cnt] = displayableTargets[i];
            cnt++;
        }

        float distance = 0;
				
        for (int i = 0; i < screenPos.Length; i++)
        {
            distance = screenPos[i].z;
            cnt = i;
            for (int j = i; j < screenPos.Length; j++)
            {
                // Only positive depths are picked, and any beats a depth at or below zero, so
                // targets behind the camera sink toward the end.
                if ((screenPos[j].z < distance || distance <= 0) && screenPos[j].z > 0)
                {
                    distance = screenPos[j].z;
                    cnt = j;
                }
            }
			
            // Position and target are swapped together so hold keeps the same order as screenPos.
            if (cnt != i)
            {
                Vector3 tmp = screenPos[i];
                HealthBehaviour tmp2 = hold[i];
                screenPos[i] = screenPos[cnt];
                hold[i] = hold[cnt];
                screenPos[cnt] = tmp;
                hold[cnt] = tmp2;
            }
        }
        sortedTargetList = hold;
    }

    /// <summary>
    /// Draws high priority markers first, then low ones, each in depth order. Each loop stops at
    /// the end of the list or once its on-screen count reaches 10 or 5. Null entries, entries of
    /// the other priority and those without a texture are passed over. Both counts are zeroed at
    /// the start of each pass.
    /// </summary>
    private void RenderTargets()
    {
        currentHighTargetsOnScreen = 0;
        currentLowTargetsOnScreen = 0;

        int index = 0;
        while (currentHighTargetsOnScreen < maxHighTargetsOnScreen && index < sortedTargetList.Length)
        {
            if (sortedTargetList[index] != null && sortedTargetList[index].priority == HealthBehaviour.TargetDisplayPriority.HIGH && sortedTargetList[index].targetTexture != null)
            {
                sortedTargetList[index].DrawTarget();
            }
            index++;
        }

        index = 0;
        while (currentLowTargetsOnScreen < maxLowTargetsOnScreen && index < sortedTargetList.Length)
        {
            if (sortedTargetList[index] != null && sortedTargetList[index].priority == HealthBehaviour.TargetDisplayPriority.LOW && sortedTargetList[index].targetTexture != null)
            {
                sortedTargetList[index].DrawTarget();
            }
            index++;
        }
    }
}
