using UnityEngine;

/// <summary>
/// After the given length it leaves the Logo or Cinematic scene; the next scene after Cinematic
/// depends on the full-version flag.
/// </summary>
public class TalrotecLogoTimer : MonoBehaviour 
{
	
	public float length = 6.0f;
	
	private float time;
	
	// Use this for initialization
	void Start () 
	{
	
		// Resets timeScale, which a previous scene may have left at 0 on pause; otherwise
		// deltaTime stays 0 and the timer never ends.
		Time.timeScale = 1.0f;
		
	}//
	
	// Update is called once per frame
	void Update () 
	{
		
		time += Time.deltaTime;
		
		if(time >= length) 
		{
		
			// Reset so that in any other scene the check simply repeats every length seconds.
			time = 0.0f;
			
			if(Application.loadedLevelName == "Logo") 
			{
				
				Application.LoadLevel("Menu");
				
			}//end logo
			else if(Application.loadedLevelName == "Cinematic" && !MenuManager.isFullVersion) 
			{
				
				CoCGameState.loadNewLevel("Menu");
				
			}//end cin and lite
			else if (Application.loadedLevelName == "Cinematic" && MenuManager.isFullVersion) 
			{
				
				CoCGameState.loadNewLevel("Map_7");
				
			}//end cin and full
			
		}//end time up
		
	}//
	
}//end class
