/*
 * Controls the player's speed and draws the throttle HUD. The vertical scrollbar sets
 * throttleBarPos, which maps to a target speed, and Update moves the static speed toward that
 * target at a set acceleration. A Boost button raises the cap to 2.5 times normal and drains a
 * meter, which refills while boost is off. Static speed thresholds are set in Start for other
 * scripts to read. While the game is paused, both Update and OnGUI return early.
 */
using UnityEngine;

public class Throttle : MonoBehaviour {

	public GUISkin throttleSkin;
	public Texture2D boostMeter;
	public float boostTimeLeft;
	public float boostMaxTimeLeft = 10;
	public float boostFullyRegenTime = 60;
	public float boostTextMaxTop;
	public float boostTextMaxHeight;
	
	private const float normalMaxSpeed = 201.168f;
	private float maxSpeed;
	private float boostMaxSpeed;
	private float targetSpeed;
	public static float speed;
	private const float boostAcceleration = 40;
	private const float inAirAcceleration = 15;
	private float acceleration;

	private const float size = 1;
	private const float topValue = 14;
	public static float landingSpeed;
	public static float upliftSpeed;
	public static float takeOffSpeed;
	public static float throttleBarPos;
	private float barPosToSpeed;
	public float boostTextureTop;
	public float boostTextureHeight;
	public float boostTextRegenPerSec, boostTextLossPerSec;

	private int displaySpeed;
	public bool useBoost;
	public bool canBoost = true;
	private float boostTimeBuffer = 2;

	private Rect boostButton;
	private Rect vertSliderRct;
	private Rect speedRct;
	private Rect boostTextureRct;
	private Color speedColor;
	private const float meterSecToMph = 2.2369363f;
	private const float meterSecToKmHr = 3.6f;

	void Start () {
		landingSpeed = 10.0584f;
		upliftSpeed = 66.385445f;
		takeOffSpeed = 150.876f;
		speed = takeOffSpeed * .8f;
		maxSpeed = normalMaxSpeed;
		boostMaxSpeed = normalMaxSpeed * 2.5f;
		// 201.168 / 13 ≈ 15.47 per step, so bar position 13 gives exactly normalMaxSpeed; higher
		// positions are clamped in UpdateSpeed.
		barPosToSpeed = normalMaxSpeed/(topValue-1);
		throttleBarPos = topValue;
		boostTimeLeft = boostMaxTimeLeft;

		speedRct = new Rect(Screen.width*.905f, Screen.height*.658f, Screen.width, Screen.height);

		float rectWidth = Screen.width*.15f;
		float rectHeight = Screen.height*.5f;
		float xPos = Screen.width - rectWidth;
		float yPos = Screen.height*.1f;
		throttleSkin.verticalScrollbar.fixedWidth = rectWidth*.5f;
		throttleSkin.verticalScrollbarThumb.fixedWidth = rectWidth*.5f;
		vertSliderRct = new Rect(xPos, yPos, rectWidth, rectHeight);

		rectWidth = Screen.width*.175f;
		rectHeight = yPos;
		xPos = Screen.width - rectWidth;
		yPos = 0;
		boostButton = new Rect(xPos, yPos, rectWidth, rectHeight);

		rectWidth = throttleSkin.verticalScrollbar.fixedWidth;
		rectHeight = vertSliderRct.height;
		xPos = vertSliderRct.xMin + rectWidth*.35f;
		yPos = vertSliderRct.yMin;
		boostTextureRct = new Rect(xPos, yPos, rectWidth, rectHeight);
		boostTextureTop = boostTextMaxTop = yPos;
		boostTextureHeight = boostTextMaxHeight = rectHeight;
		// Relies on boostTimeLeft having just been set to its maximum: the meter empties over 10 s
		// of boosting and refills over 60 s.
		boostTextLossPerSec = rectHeight/boostTimeLeft;
		boostTextRegenPerSec = rectHeight/boostFullyRegenTime;
	}

	void Update () {		
		
		if(CoCGameState.gameState == CoCGameState.GameState.gPause) {
			return;
		}

		// Landing takes priority over boost, so boost neither drains nor raises the cap on the
		// ground.
		if(LandingSensor.isLanded) {
			acceleration = boostAcceleration;
			maxSpeed = normalMaxSpeed;
			targetSpeed = throttleBarPos*barPosToSpeed;
		}
		else if(useBoost) {
			boostTimeLeft -= Time.deltaTime;
			if(boostTimeLeft < 0) {
				canBoost = false;
				useBoost = false;
				boostTimeLeft = 0;
			}
			throttleBarPos = topValue;
			acceleration = boostAcceleration;
			maxSpeed = boostMaxSpeed;
			targetSpeed = boostMaxSpeed;
			boostTextureHeight -= boostTextLossPerSec*Time.deltaTime;
			if(boostTextureHeight < 0) {
				boostTextureHeight = 0;
			}
			// The meter stays anchored to the slider's bottom edge and shrinks downward from its
			// top.
			boostTextureTop = vertSliderRct.yMax - boostTextureHeight;
			boostTextureRct = new Rect(boostTextureRct.xMin, boostTextureTop, boostTextureRct.width, boostTextureHeight);
		}
		else {
			acceleration = inAirAcceleration;
			maxSpeed = normalMaxSpeed;
			targetSpeed = throttleBarPos*barPosToSpeed;
		}

		if(!useBoost && boostTimeLeft < boostMaxTimeLeft) {
			boostTextureHeight += boostTextRegenPerSec*Time.deltaTime;
			// Remaining boost time is derived from the meter height, so a refill from empty takes
			// boostFullyRegenTime.
			boostTimeLeft = (boostTextureHeight/boostTextMaxHeight)*boostMaxTimeLeft;
			if(boostTimeLeft > boostMaxTimeLeft || boostTextureHeight > boostTextMaxHeight) {
				Debug.Log("Finished with Regen Boost");
				boostTextureTop = boostTextMaxTop;
				boostTextureHeight = boostTextMaxHeight;
				boostTimeLeft = boostMaxTimeLeft;
			}
			boostTextureTop = vertSliderRct.yMax - boostTextureHeight;
			boostTextureRct = new Rect(boostTextureRct.xMin, boostTextureTop, boostTextureRct.width, boostTextureHeight);
		}

		// After a boost ends, speed above the normal cap falls at 40 per second, so going from
		// 502.92 back to 201.168 takes about 7.5 s.
		if(speed > maxSpeed) {
			acceleration = boostAcceleration;
		}
		UpdateSpeed();

	}
	
	void OnGUI() {
		if(CoCGameState.gameState == CoCGameState.GameState.gPause) {
			return;
		}

		GUI.depth = 1;
		GUI.skin = throttleSkin;
		GUI.skin.font = MenuManager.font;
		GUI.contentColor = Color.black;

		throttleBarPos = GUI.VerticalScrollbar (vertSliderRct, throttleBarPos, 1.0F, 15.0F, 0.0F);
		if(boostTextureHeight > 0) {
			GUI.DrawTexture(boostTextureRct, boostMeter);
		}
		if(speed <= landingSpeed) {
			// Red at or below landing speed, orange up to uplift speed and white above the normal
			// cap; otherwise black, as set earlier.
			GUI.contentColor = Color.red;
		}
		else if(speed <= upliftSpeed) {
			GUI.contentColor = new Color(1,.5f,.0f);
		}
		else if(speed > normalMaxSpeed) {
			GUI.contentColor = Color.white;
		}
		GUI.Label(speedRct, displaySpeed.ToString());

		GUI.backgroundColor = new Color(0,0,0,.1f);
		// Each press boosts for boostTimeBuffer seconds (2 s), and the button stays hidden until
		// StopBoost restores it.
		if(canBoost && GUI.Button(boostButton, "Boost")) {
			useBoost = (boostTimeLeft > 0) ? true : false;
			canBoost = false;
			if(useBoost) {
				Invoke("StopBoost", boostTimeBuffer);
			}
		}
	}

	void StopBoost() {
		Debug.Log("StopBoost");
		useBoost = false;
		canBoost = true;
	}

	void UpdateSpeed() {
		// Clamps the target into 0..maxSpeed, then moves speed by acceleration times frame time
		// without overshooting the target.
		if(targetSpeed > maxSpeed) {
			targetSpeed = maxSpeed;
		}
		else if(targetSpeed < 0) {
			targetSpeed = 0;
		}
		if(speed < targetSpeed) {
			speed += acceleration*Time.deltaTime;
			if(speed > targetSpeed) {
				speed = targetSpeed;
			}
		}
		else if(speed > targetSpeed) {
			speed -= acceleration*Time.deltaTime;
			if(speed < targetSpeed) {
				speed = targetSpeed;
			}
		}

		float conversionFactor = (MenuManager.metric) ? meterSecToKmHr : meterSecToMph;
		// Adding .5 before truncation rounds to the nearest unit: the starting speed of 120.7 m/s
		// shows as 270 mph.
		displaySpeed = (int) (speed*conversionFactor + .5f);
	}
	
}
