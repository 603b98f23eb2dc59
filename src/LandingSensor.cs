using UnityEngine;

/// <summary>
/// Tracks whether the aircraft is touching a surface tagged "landing".
/// </summary>
public class LandingSensor : MonoBehaviour 
{
	public bool initiallyLanded = true;
	
	/// <summary>
	/// Static, so only one sensor should exist; each one overwrites the shared value in Awake.
	/// </summary>
	public static bool isLanded;
	
	private Vector3 startLocalPos;
	
	private Transform myTransform;
	
	private void Awake() 
	{
		myTransform = GetComponent<Transform>();
		
		//gets the local position of the landing sensor
		startLocalPos = myTransform.localPosition;
		
		isLanded = initiallyLanded;
		
	}//
	// Update is called once per frame
	private void LateUpdate() 
	{
		
		//after every update reset the position to always be underneath the parent
		myTransform.localPosition = startLocalPos;
	}//
	
	private void OnTriggerEnter(Collider other) 
	{
		
		if(other.tag == "landing") 
		{
			
			isLanded = true;
			
		}//end landing strip
	}//
	
	private void OnTriggerStay(Collider other) 
	{
		
		if(other.tag == "landing") 
		{
			
			// Stay re-asserts the landed state after an Exit from an overlapping strip.
			isLanded = true;
			
		}//end landing strip
		
	}//
	
	private void OnTriggerExit(Collider other) 
	{
		
		if(other.tag == "landing") 
		{
			
			isLanded = false;
			
		}//end landing trip
	}//
	
}//end class
