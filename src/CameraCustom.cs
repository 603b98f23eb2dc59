/*
 * Follows a target with a lagging chase camera, and an invisible top-left button switches between
 * front and rear view offsets. It also sets the main camera's far clip distance from the current
 * quality level every 3 seconds.
 */
using UnityEngine;

public class CameraCustom : MonoBehaviour
{
	public GameObject target;
	public float distance = 3f;
	public float rearViewDist = -3.5f;
	public float rearViewHeight = -.6f;
	public float height = 3f;
	public float damping = 5f;
	public bool smoothRotation = true;
	public float rotationDamping = 10f;
	/// <summary>
	/// Static so other scripts can read which view is active.
	/// </summary>
	public static CamView camView;
	GUIStyle dummy = new GUIStyle();
	private float frontViewDist;
	private float frontViewHeight;
	private string qualityLevelOnAwake;
	
	void Start()
	{
		camView = CamView.front;
		frontViewDist = distance;
		frontViewHeight = height;
		InvokeRepeating("UpdateFarClipPlane", 0f, 3f);
	}
	
	void LateUpdate()
	{
		if(target == null) return;
		
		// The desired spot is in the target's local space; the rear offsets, distance -3.5 and
		// height -0.6, place the camera 3.5 units ahead of and 0.6 below the target, looking back.
		Vector3 wantedPosition = target.transform.TransformPoint(0, height, -distance);
		transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * damping);
		if(smoothRotation)
		{
			Quaternion wantedRotation = Quaternion.LookRotation(target.transform.position - transform.position, target.transform.up);
			transform.rotation = Quaternion.Slerp (transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
		}
		else
			transform.LookAt(target.transform, target.transform.up);
	}
	
	void OnGUI()
	{
		float x = 0f;
		float y = 0f;
		float width = Screen.width/8;
		// This local shadows the field, which is why the switch below writes this.height.
		float height = Screen.height/6;
		// The empty GUIStyle makes the button invisible while keeping its clickable area, an
		// eighth of the screen wide and a sixth high.
		if(GUI.Button(new Rect(x, y, width, height), string.Empty, dummy))
		{
			switch(camView)
			{
				case CamView.front:
					camView = CamView.rear;
					distance = rearViewDist;
					this.height = rearViewHeight;
					break;

				case CamView.rear:
					camView = CamView.front;
					distance = frontViewDist;
					this.height = frontViewHeight;
					break;

				default:
					camView = CamView.front;
					distance = frontViewDist;
					this.height = frontViewHeight;
					break;
			}
		}
	}
	
	void UpdateFarClipPlane()
	{
		// The stored name starts null, so the first call always sets the clip plane; after that,
		// only a change of quality level does.
		if(QualitySettings.currentLevel.ToString() != qualityLevelOnAwake)
		{
			qualityLevelOnAwake = QualitySettings.currentLevel.ToString();
			switch(qualityLevelOnAwake)
			{
				case "Fastest":
					Camera.main.farClipPlane = 3500;
					break;
				case "Fast":
					Camera.main.farClipPlane = 5000;
					break;
				case "Simple":
					Camera.main.farClipPlane = 7500;
					break;
				case "Good":
					Camera.main.farClipPlane = 15000;
					break;
				case "Beautiful":
					Camera.main.farClipPlane = 20000;
					break;
				case "Fantastic":
					Camera.main.farClipPlane = 25000;
					break;
				default:
					Camera.main.farClipPlane = 15000;
					break;
			}
		}
	}
}
