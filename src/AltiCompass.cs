/*
 * Draws the altitude readout and an eight-point compass heading as on-screen labels for the object
 * it sits on. The altitude number follows the object's height every frame. The ground distance
 * behind the warning colour and the heading are refreshed 10 times a second. The ground band is
 * also published in a static field for other code.
 */
using UnityEngine;

public class AltiCompass : MonoBehaviour
{
	/// <summary>
	/// Static so other scripts can read the current ground band without a reference to this
	/// component.
	/// </summary>
	public static DistToGround distToGround;
	
	private const float ftPerMeter = 3.28084f;
	private Transform myTransform;
	private CompassState compassState;
	private int altitude;
	private float groundDistance;
	/// <summary>
	/// Thresholds of 200 and 400 feet converted to metres, about 60.96 and 121.92, to compare with
	/// raycast distances.
	/// </summary>
	private float redAtAlt = 200f / ftPerMeter;
	private float orangeAtAlt = 400f / ftPerMeter;
	private int maxAlt;
	private float r;
	private float g;
	private float b;
	private float updateFrequency = 10f;
	private float nextUpdateTime;
	private Rect altitudeRct;
	private Rect compassRct;
	
    private void Start()
	{
		myTransform = GetComponent<Transform>();
		r = g = b = 0f;
		// The label rectangles are fractions of the screen size read once here.
		altitudeRct = new Rect(Screen.width * 0.03f, Screen.height * 0.48f, Screen.width, Screen.height);
		compassRct = new Rect(Screen.width * 0.84f, Screen.height * 0.658f, Screen.width, Screen.height);
	}

	private void Update()
	{
		float ft = (MenuManager.metric)? 1f: ftPerMeter;
		// The readout is the world height, not the height above ground; for example, y = 100 shows
		// 328 in feet or 100 when metric.
		altitude = (int)(myTransform.position.y * ft);
		
		if(Time.time >= nextUpdateTime)
		{
			UpdateAlt();
			UpdateCom();
			nextUpdateTime = Time.time + 1f / updateFrequency;
		}
	}
	
	void OnGUI()
	{
		if(CoCGameState.gameState == CoCGameState.GameState.gPause) return; 
		
		GUI.contentColor = new Color(r, g, b);
		GUI.Label(altitudeRct, altitude.ToString());
		
		GUI.contentColor = Color.black;
		GUI.Label(compassRct, compassState.ToString());
	}
	
	/// <summary>
	/// Splits the heading into 45-degree sectors centred on each point. Because each test runs in
	/// turn, a heading exactly on a boundary takes the later sector; for example, 22.5 gives NE.
	/// </summary>
	private void UpdateCom()
	{
		float heading = myTransform.eulerAngles.y;
		if((heading <= 360f && heading >= 337.5f) || (heading >= 0f && heading <= 22.5f))
			compassState = CompassState.N;
		if(heading >= 22.5f && heading <= 67.5f)
			compassState = CompassState.NE;
		if(heading >= 67.5f && heading <= 112.5f)
			compassState = CompassState.E;
		if(heading >= 112.5f && heading <= 157.5f)
			compassState = CompassState.SE;
		if(heading >= 157.5f && heading <= 202.5f)
			compassState = CompassState.S;
		if(heading >= 202.5f && heading <= 247.5f)
			compassState = CompassState.SW;
		if(heading >= 247.5f && heading <= 292.5f)
			compassState = CompassState.W;
		if(heading >= 292.5f && heading <= 337.5)
			compassState = CompassState.NW;
	}
	
	void UpdateAlt()
	{
		RaycastHit hit = new RaycastHit();
		Ray ray = new Ray(myTransform.position, Vector3.down);
		// On a miss, groundDistance keeps its previous value, which starts at 0 and so shows red.
		if(Physics.Raycast(ray, out hit, MoveAirplane.maxAltitude + 1f, 1041))
			groundDistance = hit.distance;

		//update color
		if(groundDistance < redAtAlt)
		{
			r = 1f;
			g = 0f;
			b = 0f;
			distToGround = DistToGround.low;
		}
		else if(groundDistance < orangeAtAlt)
		{
			r = 1f;
			g = .5f;
			b = 0f;
			distToGround = DistToGround.medium;
		}
		else
		{
			r = g = b = 0f;
			distToGround = DistToGround.high;
		}
	}
	
	private enum CompassState
	{
		N,
		NE,
		E,
		SE,
		S,
		SW,
		W,
		NW
	}
}
