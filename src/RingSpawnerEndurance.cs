using UnityEngine;

/// <summary>
/// Endurance mode: one ring ahead is always spawned at random, each pass adds timePerRing seconds,
/// and the run ends when the timer reaches zero.
/// </summary>
public class RingSpawnerEndurance : RingSpawner {

	public GameObject ringObject, firstRing;
	public Throttle sliderBarRef;
	public float timeAtStart = 5, timePerRing = 3;
	public Vector3 minDistanceFromLast, maxDistanceFromLast;
	public GUIStyle timerStyle, buttonStyle;
	public float	spawnCeiling, 	// How high up the rings can spawn (Y is ceiling and Floor is how low cause I'm lazy)
					spawnFloor,
					spawnBoxMax,	// Maximum X and Z before we turn around the ring coordinate to keep it within the box
					spawnBoxMin;	// Similarly, the minimum X and Z

	private GameObject previousRing;
	private float ringEndTimer;
	private bool gameOver = false;
	private int hitRingCount;
	private float currentHighScore;
	
	void Start () {
		// The first ring is made current before its successor is spawned from its position, so
		// previousRing always holds the ring after the current one.
		previousRing = firstRing;
		firstRing.GetComponent<RingBehaviour>().UpNext();
		SpawnRandomRing();
		ringEndTimer = timeAtStart;
		gameOver = false;
		LoadHighScores();
	}

	void Update () {

		// The countdown is frozen while paused.
		if(!gameOver && CoCGameState.gameState != CoCGameState.GameState.gPause) {
			ringEndTimer -= Time.deltaTime;
		
			if(ringEndTimer <= 0) {
				gameOver = true;
				sliderBarRef.enabled = false;
				Destroy(GameObject.Find("Player"));
				if(hitRingCount > currentHighScore) {
					currentHighScore = hitRingCount;
					SaveHighScores();
				}
			}
		}

	}

	void OnGUI() {

		if(!gameOver && CoCGameState.gameState != CoCGameState.GameState.gPause) {
			// The cast truncates, so 0.9 seconds left shows as 0.
			GUI.Label(new Rect(Screen.width/2 - Screen.width/8, Screen.height/10, Screen.width/4, Screen.height/10), ((int)ringEndTimer).ToString(), timerStyle);
		}
		else if(gameOver) {
			GUI.Label(new Rect(Screen.width/2 - Screen.width/4, Screen.height/10, Screen.width/2, Screen.height/8), "Time's Up!", timerStyle);
			GUI.Label(new Rect(Screen.width/2 - Screen.width/4, Screen.height/5, Screen.width/4, Screen.height/8), "Rings Hit:", timerStyle);
			GUI.Label(new Rect(Screen.width/2 + Screen.width/10, Screen.height/5, Screen.width/20, Screen.height/8), hitRingCount.ToString(), timerStyle);
			GUI.Label(new Rect(Screen.width/2 - Screen.width/4, Screen.height/3, Screen.width/4, Screen.height/8), "High Score:", timerStyle);
			GUI.Label(new Rect(Screen.width/2 + Screen.width/10, Screen.height/3, Screen.width/20, Screen.height/8), currentHighScore.ToString(), timerStyle);
			
			if(GUI.Button(new Rect(10, Screen.height-Screen.height/5-10, Screen.width/3, Screen.height/5), "Restart", buttonStyle)) {
				CoCGameState.loadNewLevel( Application.loadedLevel );
			}
			if(GUI.Button(new Rect(2*Screen.width/3-10, Screen.height-Screen.height/5-10, Screen.width/3, Screen.height/5), "Menu", buttonStyle)) {
				MenuManager.menuState = MenuManager.MenuState.none;
				CoCGameState.gameState = CoCGameState.GameState.gMainMenu;
				CoCGameState.loadNewLevel( "Menu" );
			}
		}

	}

	private void SpawnRandomRing() {

		Vector3 newPos = previousRing.transform.position;

		// Integer Random.Range excludes the max, so this is 0 or 1 with even odds.
		int randomNum = Random.Range(0, 2);
		if(randomNum == 1) {		// Ring gets placed to the right of previous
			// Offsets run from min to max-1 whole units; fractional parts of the distance vectors
			// are dropped.
			newPos.x += Random.Range((int)minDistanceFromLast.x, (int)maxDistanceFromLast.x);
			if(newPos.x > spawnBoxMax) {		// Ring lands too far to the right
				// Reflects the overshoot off the wall: with spawnBoxMax 100, x 110 becomes 90.
				newPos.x -= (newPos.x - spawnBoxMax)*2;	// Turn ring around towards left
			}
		}
		else {						// Ring gets placed to the left of previous
			newPos.x -= Random.Range((int)minDistanceFromLast.x, (int)maxDistanceFromLast.x);
			if(newPos.x < spawnBoxMin) {		// Ring lands too far to the left
				newPos.x += (spawnBoxMin-newPos.x)*2;	// Turn ring back to the right
			}
		}

		randomNum = Random.Range(0, 2);
		if(randomNum == 1) {		// Ring gets placed up of previous
			newPos.y += Random.Range((int)minDistanceFromLast.y, (int)maxDistanceFromLast.y);
			if(newPos.y > spawnCeiling) {		// Ring lands too far up
				newPos.y -= (newPos.y - spawnCeiling)*2;	// Turn ring downwards
			}
		}
		else {						// Ring gets placed down of previous
			newPos.y -= Random.Range((int)minDistanceFromLast.y, (int)maxDistanceFromLast.y);
			if(newPos.y < spawnFloor) {		// Ring lands too far downward
				newPos.y += (spawnFloor-newPos.y)*2;	// Turn ring back upwards
			}
		}

		randomNum = Random.Range(0, 2);
		if(randomNum == 1) {		// Ring gets placed to the front of the previous
			newPos.z += Random.Range((int)minDistanceFromLast.z, (int)maxDistanceFromLast.z);
			if(newPos.z > spawnBoxMax) {		// Ring lands too far forward
				newPos.z -= (newPos.z - spawnBoxMax)*2;	// Turn ring back
			}
		}
		else {						// Ring gets placed behind of the previous
			newPos.z -= Random.Range((int)minDistanceFromLast.z, (int)maxDistanceFromLast.z);
			if(newPos.z < spawnBoxMin) {		// Ring lands too far back
				newPos.z += (spawnBoxMin-newPos.z)*2;	// Turn ring forward
			}
		}

		previousRing = (GameObject)Instantiate(ringObject, newPos, transform.rotation);
	}

	public override void RingHit() {
		ringEndTimer += timePerRing;
		hitRingCount++;

		// previousRing is still the ring spawned last time; it becomes current before
		// SpawnRandomRing replaces previousRing.
		RingBehaviour lastObj = previousRing.GetComponent<RingBehaviour>();
		lastObj.UpNext();
		SpawnRandomRing();
		// The newly current ring needs this spawner so its pass calls back here; firstRing must
		// have it set in the scene.
		lastObj.ringSpawner = this;
	}

	private void LoadHighScores() {
		// Keyed by this object's name, so each spawner keeps its own best; PlayerPrefs returns 0
		// when no key is stored.
		currentHighScore = PlayerPrefs.GetInt(gameObject.name);
	}

	private void SaveHighScores() {
		PlayerPrefs.SetInt(gameObject.name, hitRingCount);
	}

}
