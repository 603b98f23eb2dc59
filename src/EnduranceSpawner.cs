/*
 * Runs survival mode as endless rounds of airplane waves, plus boat waves when a boat spawner is
 * set, with a boss every fifth round. Start sets base health on the spawners' prefabs and points
 * each boss at the spawn location. EnduranceObjective and EnduranceBoss report kills through
 * EnemyDestroyed and BossDestroyed, which add score and advance rounds. NextRound raises prefab
 * health, wave sizes and the score multiplier, so later spawns are tougher. ShowScore, called when
 * the player crashes, saves a new high score and sets game over.
 */
using UnityEngine;

public class EnduranceSpawner : MonoBehaviour {

    public EnemySpawner airplaneSpawner;
    public EnemySpawner boatSpawner;
    public GameObject[] possibleBosses;
    public Transform bossSpawnLocation;

    public GUIStyle reportStyle;
    public GUIStyle buttonStyle;

    public Throttle sliderBarRef;

    int roundNumber;
    int objectivesToDestroy;
    bool bossMode;

    int highScore;
    int currentScore;
    double scoreMultiplier;

    bool showScore;

	// Use this for initialization
	void Start () {
        roundNumber = 1;
        currentScore = 0;
        bossMode = false;
        // Kills needed to finish the round: one for each enemy the spawners will produce.
        objectivesToDestroy = airplaneSpawner.totalEnemies + (boatSpawner ? boatSpawner.totalEnemies : 0);
        scoreMultiplier = 1.05;

        //modify health for airplaneSpawner
        airplaneSpawner.prefabs[0].GetComponent<HealthBehaviour>().health = 10;

        if (boatSpawner)
        {
            boatSpawner.prefabs[0].GetComponent<HealthBehaviour>().health = 200;
            boatSpawner.prefabs[1].GetComponent<HealthBehaviour>().health = 5;
            boatSpawner.prefabs[2].GetComponent<HealthBehaviour>().health = 5;
            boatSpawner.prefabs[3].GetComponent<HealthBehaviour>().health = 5;
        }

        foreach (GameObject go in possibleBosses)
        {
            go.GetComponent<CircleAroundPoint>().circlePoint = bossSpawnLocation;
        }

        // Marks survival mode so CrashSensor routes a crash through ShowScore.
        MenuManager.gameMode = MenuManager.GameMode.survival;

        LoadHighScore();
	}

    void OnGUI()
    {
        if (showScore)
        {
            GUI.Label(new Rect(Screen.width / 2 - Screen.width / 4, Screen.height / 10, Screen.width / 2, Screen.height / 8), "Game Over", reportStyle);
            GUI.Label(new Rect(Screen.width / 2 - Screen.width / 4, Screen.height / 5, Screen.width / 4, Screen.height / 8), "Your Score:", reportStyle);
            GUI.Label(new Rect(Screen.width / 2 + Screen.width / 10, Screen.height / 5, Screen.width / 6, Screen.height / 8), currentScore.ToString(), reportStyle);

            GUI.Label(new Rect(Screen.width / 2 - Screen.width / 4, Screen.height / 3, Screen.width / 4, Screen.height / 8), "High Score:", reportStyle);
            GUI.Label(new Rect(Screen.width / 2 + Screen.width / 10, Screen.height / 3, Screen.width / 6, Screen.height / 8), highScore.ToString(), reportStyle);

            if (GUI.Button(new Rect(10, Screen.height - Screen.height / 5 - 10, Screen.width / 3, Screen.height / 5), "Restart", buttonStyle))
            {
                // Restart reloads this scene by index through the overload that leaves
                // EnemySpawner.spawnEnemies alone; Menu uses the name overload, which turns it
                // off.
                CoCGameState.loadNewLevel(Application.loadedLevel);
            }

            if (GUI.Button(new Rect(2*Screen.width / 3 - 10, Screen.height - Screen.height / 5 - 10, Screen.width / 3, Screen.height / 5), "Menu", buttonStyle))
            {
                CoCGameState.loadNewLevel("Menu");
            }
        }
    }

    public void EnemyDestroyed(int enemyScore, bool isAir)
    {
        objectivesToDestroy--;

        // Example: the last kill of round 5 spawns a boss instead of starting round 6. In boss
        // mode neither branch runs, so escort kills only add score while objectivesToDestroy goes
        // below zero.
        if (!bossMode && roundNumber % 5 == 0 & objectivesToDestroy <= 0)
        {
            SpawnBoss();
        }

        else if (!bossMode && objectivesToDestroy <= 0)
        {
            NextRound();
        }

        // The multiplier is read after any NextRound above, so a round's final kill scores at the
        // next round's rate. Example: 50 points at 1.05 gives 52 after truncation.
        if (!bossMode)
        {
            currentScore += (int)(enemyScore * scoreMultiplier);
        }
        else
        {
            currentScore += enemyScore;
        }

        //destroy the destructed enemy
        if (isAir)
        {
            airplaneSpawner.enemyDestroyed();
        }
        else
        {
            boatSpawner.enemyDestroyed();
        }
    }

    public void BossDestroyed(int enemyScore)
    {
        // Example: a 500 point boss in round 5 adds 500 * 10 = 5000.
        currentScore += enemyScore * (roundNumber * 2);

        // Clears remaining escorts before the next round; their OnDestroy calls still report kills
        // and score, at once and in boss mode, so they count toward this round and not the next.
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject go in enemies)
        {
            DestroyImmediate(go);
        }
        bossMode = false;

        NextRound();
    }

    void NextRound()
    {
        roundNumber++;

        // Round 2 adds 1 to airplane health (square root of 2, truncated), 10 to the first boat
        // prefab and 2 to each other boat prefab; the raises add up on the prefabs.
        airplaneSpawner.prefabs[0].GetComponent<HealthBehaviour>().health += (int)Mathf.Sqrt(roundNumber);

        if (boatSpawner)
        {
            boatSpawner.prefabs[0].GetComponent<HealthBehaviour>().health += roundNumber * 5;
            boatSpawner.prefabs[1].GetComponent<HealthBehaviour>().health += roundNumber;
            boatSpawner.prefabs[2].GetComponent<HealthBehaviour>().health += roundNumber;
            boatSpawner.prefabs[3].GetComponent<HealthBehaviour>().health += roundNumber;
        }

        //add one to the number of max enemies unless it is greater than 10
        if (airplaneSpawner.maxEnemies < 10)
        {
            airplaneSpawner.maxEnemies++;
        }
        else
        {
            // At 10 or more the cap is recomputed, so round 16 gives 9 + 4 = 13. After a boss wave
            // leaves it at 8, it climbs by one again.
            airplaneSpawner.maxEnemies = 9 + (int)Mathf.Sqrt(roundNumber);
        }

        airplaneSpawner.totalEnemies = 10 + roundNumber;
        if (boatSpawner)
        {
            if (boatSpawner.maxEnemies < 5)
            {
                boatSpawner.maxEnemies++;
            }
            else
            {
                boatSpawner.maxEnemies = 4 + (int)Mathf.Sqrt(roundNumber);
            }
            // Round 6 gives 5 + 4 = 9 boats, alongside 16 airplanes.
            boatSpawner.totalEnemies = 5 + (int)(roundNumber * 0.75);
        }

        if (boatSpawner)
        {
            boatSpawner.ResetEnemyCount();
        }
        airplaneSpawner.ResetEnemyCount();

        // Recounted after both spawners reset, so the round target matches the new wave sizes;
        // round 6 with boats gives 25.
        objectivesToDestroy = airplaneSpawner.totalEnemies + (boatSpawner ? boatSpawner.totalEnemies : 0);
        scoreMultiplier *= 1.05;
    }

    void SpawnBoss()
    {
        // Set first, so kills during the boss wave neither spawn another boss nor advance the
        // round.
        bossMode = true;

        foreach (GameObject go in possibleBosses)
        {
            // Raises every boss prefab, not only the chosen one, and the raises add up across boss
            // rounds.
            go.GetComponent<HealthBehaviour>().health += roundNumber * 10;
        }

        //enable boss mode, pick a boss and spawn it
        int bossToSpawn = Random.Range(0, possibleBosses.Length);
        Instantiate(possibleBosses[bossToSpawn], bossSpawnLocation.position, bossSpawnLocation.rotation);

        // Escort wave of 50 airplanes, 8 at a time. objectivesToDestroy is not recounted, so these
        // kills do not end the round.
        airplaneSpawner.totalEnemies = 50;
        airplaneSpawner.maxEnemies = 8;
        //enable airplane spawner
        airplaneSpawner.ResetEnemyCount();
    }

    /// <summary>
    /// The key is this GameObject's name, so each scene's spawner keeps its own high score.
    /// </summary>
    void SaveHighScore()
    {
        //set this score becased on current score
        PlayerPrefs.SetInt(name, currentScore);
    }

    void LoadHighScore()
    {
        // GetInt returns 0 when nothing has been saved yet.
        highScore = PlayerPrefs.GetInt(name);
    }

    public void ShowScore()
    {
        // Only a strictly higher score is saved; both values then go to the menu before game over
        // is set.
        if (currentScore > highScore)
        {
            SaveHighScore();
            highScore = currentScore;
        }

        MenuManager.EnduranceValues(currentScore, highScore);
        //change the state to game over and set the previousLevel to the current level to make restart possible
        CoCGameState.gameState = CoCGameState.GameState.gGameOver;
        CoCGameState.previousLevel = Application.loadedLevelName;
    }
}
