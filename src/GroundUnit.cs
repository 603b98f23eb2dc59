using UnityEngine;

/// <summary>
/// Drives a ground vehicle along path nodes, turning towards the current node at a limited rate and
/// advancing when it hits a trigger.
/// </summary>
public class GroundUnit : MonoBehaviour {

	public Path path;
	
	public HealthBehaviour hb;
	
	public float speed = 70.0f;
	private float turnRate = 180.0f;
	
	private int pathIndex = 0;
	
	private Transform myTransform;
	
	private Transform target;
	
	// Use this for initialization
	private void Start () 
	{
		myTransform = GetComponent<Transform>();
		
		target = path.Postions[pathIndex];
	
		if(hb == null) 
		{
			
			hb = GetComponent<HealthBehaviour>();
			
			//if healthbehaviour is still null
			if(hb == null) 
			{
				
				hb = GetComponentInChildren<HealthBehaviour>();
				
			}//end is null 			
		}//end hb
		
		
		
		// Must come after the health lookup, because DifficultySettings reads hb without a null
		// check.
		DifficultySettings();
		
		// 180 degrees times pi/180 gives about 3.14 rad/s, the unit RotateTowards expects for its
		// step.
		turnRate *= Mathf.Deg2Rad;//convert to radians per second
		
		if(target == null) 
		{
			
			Debug.Log("No Target----------------------------------------------");
			
			Destroy(gameObject);
			
		}
		
	}//
	

	private void DifficultySettings()
	{
	
		
		
		float hp = hb.health;
		
		switch(CoCGameState.difficulty) 
		{
			
			case CoCGameState.Difficulty.easy:
				
				if(hb.tag == "Friend") 
				{
					
					// Both health and maxHealth are reassigned, so the bar fraction still starts
					// at full after scaling.
					hb.health = hb.maxHealth = (int)(hp * 2.0f);
					
					
				}//end friend
				else if(hb.tag == "Enemy") 
				{
					
					hb.health = hb.maxHealth = (int)(hp * 0.5f);
					
				}//end enemy
				
				speed = 70.0f;
			
				break;
			
			case CoCGameState.Difficulty.medium:
				
				speed = 90.0f;
				
				break;
			
			case CoCGameState.Difficulty.hard:
				
				if(hb.tag == "Friend") 
				{
					hb.health = hb.maxHealth = (int)(hp * 0.5f);
					
				
				}//end friend
				else if(hb.tag == "Enemy") 
				{
					
					hb.health = hb.maxHealth = (int)(hp *  2.0f);
					
					
				}//end enemy
				
				speed = 110.0f;
			
				break;
			
		}
		
		
	}//

	// Update is called once per frame
	private void Update () 
	{
		//if there is a target, update which direction the object should be moving in
		if(target != null)
		{
			//sends the object in the direction of the target
			myTransform.Translate(Vector3.forward*speed*Time.deltaTime);
			
			turnTowardsTarget();
		}//end target not null
		
		
	}//
	
	private void turnTowardsTarget() 
	{
		//gets the direction the object should be facing based off of its own position it's the destination
		Vector3 newDir = target.position - myTransform.position;
		
		newDir.Normalize();
		
		//gets a distance to spin based on a per second turn rate
		float step = turnRate*Time.deltaTime;//how far to turn the object this frame
		
		myTransform.forward = Vector3.RotateTowards(myTransform.forward, newDir, step, 0.0f);
		
		
	}//
	
	/// <summary>
	/// Every trigger contact advances the path, including triggers that are not path nodes.
	/// </summary>
	private void OnTriggerEnter() 
	{
		
		pathIndex ++;
		
		//if the car has reached the end of the road, update the target to the current node
		
		if(pathIndex >= path.Postions.Length) 
		{
			// Clamping keeps the unit heading at the last node, so later triggers there raise the
			// defence penalty again.
			pathIndex = path.Postions.Length - 1;//stays at last node
			//prevents the target cars from getting destroyed
			if(name != "Ural Truck with Nuke") 
			{
				
				// Reaching the end counts as 15 defence losses in one go.
				for(int i = 0; i < 15; i ++) 
				{
				
					CoCGameState.defenseDestroyed();
				
				}
				
			}//end name is not the nuke
			
		}//end reached end of path
		
		target = path.Postions[pathIndex];
		
	}//
}//end class
