using UnityEngine;

public class camRotation : MonoBehaviour {
	
	/// <summary>
	/// Only y is scaled by frame time; x and z turn by their value every frame.
	/// </summary>
	public Vector3 rotate;

	// Use this for initialization
	void Start () {
		rotate.x = 0;
		// 3.5 degrees per second around the local y axis.
		rotate.y = 3.5f;
		rotate.z = 0;
		
	
	}
	
	// Update is called once per frame
	void Update () {
		
		transform.Rotate(rotate.x, rotate.y * Time.deltaTime, rotate.z);
	
	}
}
