/*
 * Runs a time trial over a fixed course. At Start, firstRing is made current and the first queued
 * ring is placed at ringLocations[0]. Each RingHit advances the count, promotes the queued ring to
 * current and spawns the next location, so the next ring waits ahead of the player. After the last
 * ring is passed, it freezes time and disables the throttle. It then formats the level time and
 * stores it in PlayerPrefs under this object's name when it beats the saved best.
 */
using UnityEngine;

public class RingSpawnerTime : RingSpawner {

	public GameObject ringObject, firstRing;
	public Throttle sliderBarRef;
	public Vector3[] ringLocations;
	public GUIStyle reportStyle, buttonStyle;
	
	private GameObject previousRing;
	private bool gameOver = false;
	private int hitRingCount;
	private float finishTime;
	private string finishTimeDisplay;
	private float highScore;
	private string highScoreDisplay;

	void Start () {
		previousRing = firstRing;
		firstRing.GetComponent<RingBehaviour>().UpNext();
		SpawnTrialRing();
		gameOver = false;
		LoadHighScores();
	}

	void OnGUI() {

		if(gameOver) {
			GUI.Label(new Rect(Screen.width/2 - Screen.width/4, Screen.height/10, Screen.width/2, Screen.height/8), "Trial Passed!", reportStyle);
			GUI.Label(new Rect(Screen.width/2 - Screen.width/4, Screen.height/5, Screen.width/4, Screen.height/8), "Time:", reportStyle);
			GUI.Label(new Rect(Screen.width/2 + Screen.width/10, Screen.height/5, Screen.width/9, Screen.height/8), finishTimeDisplay, reportStyle);
			GUI.Label(new Rect(Screen.width/2 - Screen.width/4, Screen.height/3, Screen.width/4, Screen.height/8), "High Score:", reportStyle);
			GUI.Label(new Rect(Screen.width/2 + Screen.width/10, Screen.height/3, Screen.width/9, Screen.height/8), highScoreDisplay, reportStyle);

			if(GUI.Button(new Rect(10, Screen.height-Screen.height/5-10, Screen.width/3, Screen.height/5), "Restart", buttonStyle)) {
				CoCGameState.loadNewLevel( Application.loadedLevel );
				// The finished trial set timeScale to 0, so both buttons put it back to 1.
				Time.timeScale = 1;
			}
			if(GUI.Button(new Rect(2*Screen.width/3-10, Screen.height-Screen.height/5-10, Screen.width/3, Screen.height/5), "Menu", buttonStyle)) {
				MenuManager.menuState = MenuManager.MenuState.none;
				CoCGameState.gameState = CoCGameState.GameState.gMainMenu;
				Time.timeScale = 1;
				CoCGameState.loadNewLevel( "Menu" );
			}
		}

	}

	private void SpawnTrialRing() {		
		// hitRingCount doubles as the index into ringLocations, so the ring spawned in Start lands
		// at ringLocations[0].
		previousRing = (GameObject)Instantiate(ringObject, ringLocations[hitRingCount], transform.rotation);
	}

	public override void RingHit() {
		hitRingCount++;

		RingBehaviour lastObj = previousRing.GetComponent<RingBehaviour>();
		lastObj.UpNext();
		// Trace with three locations: hits 1 and 2 spawn rings at [1] and [2]. Hit 3 only promotes
		// the [2] ring and gives it this spawner. Hit 4, passing that ring, ends the trial. The
		// course is firstRing plus one ring per location.
		if(hitRingCount < ringLocations.Length) {
			SpawnTrialRing();
			// Only the promoted ring is handed this spawner; a newly spawned ring gets it when it
			// is promoted in turn.
			lastObj.ringSpawner = this;
			print(hitRingCount);
		}
		else if(hitRingCount > ringLocations.Length) {
			gameOver = true;
			Time.timeScale = 0;
			sliderBarRef.enabled = false;
			finishTime = Time.timeSinceLevelLoad;
			// Example: 75.437 s gives minutes 1, seconds 15 and fraction 43, shown as 1:15.43. A
			// fraction of 5 is padded to 1:15.05.
			int minutes = (int)finishTime/60;
			int seconds = (int)finishTime%60;
			int fraction;
			float msecs = (finishTime - (int)finishTime)*100;
			fraction = (int)msecs;
			finishTimeDisplay = minutes.ToString() + ":" + seconds.ToString() + ((fraction >= 10) ? ".": ".0") + fraction.ToString();
			// PlayerPrefs.GetFloat returns 0 for a missing key, so 0 means no score yet and any
			// time beats it.
			if(finishTime < highScore || highScore == 0) {
				highScoreDisplay = finishTimeDisplay;
				SaveHighScores();
			}
		}
		else {
			lastObj.ringSpawner = this;
		}

	}

	private void LoadHighScores() {
		highScore = PlayerPrefs.GetFloat(gameObject.name);
		int m = (int)highScore/60;
		int s = (int)highScore%60;
		int frac;
		float ms = (highScore - (int)highScore)*100;
		frac = (int)ms;
		highScoreDisplay = m.ToString() + ":" + s.ToString() + ((frac >= 10) ? ".": ".0") + frac.ToString();
	}
	
	private void SaveHighScores() {
		PlayerPrefs.SetFloat(gameObject.name, finishTime);
	}

}
