/*
 * Each frame the target's world position is projected into screen space through this object's
 * camera, and the target switches to the landing transform once all objectives are destroyed.
 * OnGUI then draws a left, right, down or up marker depending on where that projected point falls.
 */
using UnityEngine;

public class TargetLocator : MonoBehaviour {
	
	public Transform Target;
	public Transform landing;
	public Texture2D markerLeft;
	public Texture2D markerRight;
	public Texture2D markerUp;
	public Texture2D markerDown;
	/// <summary>
	/// Pixel coordinates in x and y; z is depth, positive in front of the camera and negative
	/// behind it.
	/// </summary>
	public Vector3 screenPos;
	
	// Use this for initialization
	void Start () {
		if (Target == null || landing == null)
			Debug.Log("Missing targets");
	}
	
	// Update is called once per frame
	void Update () {
		// Target is never switched back, so after this it keeps pointing at landing.
		if (CoCGameState.allObjectivesDestroyed)
			Target = landing;
		
		
		if (Target != null)
		{
			screenPos = camera.WorldToScreenPoint(Target.position);
		}
	
	}
	
	void OnGUI()
	{
		// Behind the camera the projection is mirrored, so a point right of centre means the
		// target lies to the left.
		if (screenPos.x <= 0 && screenPos.z > 0 || screenPos.x >= Screen.width/2 && screenPos.z < 0)
		{
			//left
			GUI.Label(new Rect(markerRight.width + 100,Screen.height/2 - markerLeft.height/2,markerLeft.width, markerLeft.height), markerLeft);
		}
		else if (screenPos.x >= Screen.width && screenPos.z > 0 || screenPos.x <= Screen.width/2 && screenPos.z < 0)
		{
			//right
			GUI.Label(new Rect(Screen.width - markerLeft.width - 100 ,Screen.height/2 - markerRight.height/2,markerRight.width,markerRight.height), markerRight);
		}
		else if (screenPos.y <= 0 && screenPos.z > 0)
		{
			//down
			GUI.Label(new Rect(Screen.width/2 - markerDown.width/2 ,Screen.height/2 - markerDown.height/2 + 150,markerDown.width,markerDown.height), markerDown);
		}
		else if (screenPos.y >= Screen.height && screenPos.z > 0)
		{
			//up
			GUI.Label(new Rect(Screen.width/2 - markerUp.width/2 ,Screen.height/2 - markerUp.height/2 - 150,markerUp.width,markerUp.height), markerUp);
		}
	}
	
	
}
