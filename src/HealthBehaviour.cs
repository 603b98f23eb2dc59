using UnityEngine;

//creates a health bar object that needs to 
//be damaged and destroyed, the health must 
//be accessed and decremented for a single bullet to destroy target

public class HealthBehaviour : MonoBehaviour {
	
	/// <summary>
	/// When set, the whole root is destroyed on death instead of just this object.
	/// </summary>
	public GameObject rootObject; //parent object that requires destroy
	public GameObject deathEffect; //game object to instantiate as an explosion		
	public int health; // health value
	public bool invincible = false; //if true the object cannot be damaged
	public int maxHealth; //the maximum health of the object

	public Camera cam; //camera to display target around

	public Texture2D targetTexture; //cursor tracking target		
	public Texture2D healthBarBG; // health bar texture		
	public Texture2D healthBarImg; // inner health bar graphic	
			
	private DefenseObjective defObj; // is this object used as a defense objective
	
	private Vector3 objectScreenPosition;
	
	private float healthPercentage;
	
	private bool exploded; // set by the first explode, so later hits before the destroy don't repeat it
	
	public TargetDisplayPriority priority = TargetDisplayPriority.LOW;
	
	private void Awake() 
	{
		
		//set default camera to main camera
		if(cam == null) 
		{
			
			cam = Camera.main;
			
		}//end if cam is null
		
		// Invincible objects keep their layer and physics settings and never get their maxHealth
		// set here.
		if(invincible == false) 
		{
		
			//finds the defense objective script on the object if it requires it
			if(gameObject.tag == "Player" || gameObject.tag == "Friend" || name == "_Defend")
			{
				
				defObj = GetComponent<DefenseObjective>();
				
				if(defObj == null) 
				{
					
					defObj = GetComponentInChildren<DefenseObjective>();
					
				}
				
			}//end player or friend
		
			gameObject.layer = LayerMask.NameToLayer("hitbox");//switches layer to hitbox
			// The health set in the editor becomes the maximum, so values scaled later in Start
			// must reassign maxHealth themselves.
			maxHealth = health;
			healthPercentage = 1.0f;
			
			if(collider == null) 
			{
				
				Debug.LogError("Missing collider on " + gameObject.name);
				
			}//end no collider
			
			// A rigidbody is needed for trigger and collision events; this one is frozen and has
			// no gravity, so it does not move the object.
			if(rigidbody == null) //add rigidbody
			{
				
				gameObject.AddComponent<Rigidbody>();
				rigidbody.useGravity = false;
				
				rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			
			}//end no rigid body
			
			// Continuous detection stops fast bullets passing through the hitbox between frames.
			rigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
			
			
		}//end is not invincible
	}//
	
	private void Start() 
	{
		
		// Registered in Start rather than Awake so the game state exists before it is used.
		CoCGameState.addTarget(this);//add target to the HUD target list
		
	}//
	
	public void decHealth (int damage) 
	{
		
		if(invincible) 
		{
			
			return;
			
		}//end is invincible
		
		// Only objects that have a defence objective raise the warning message.
		if(defObj != null) 
		{
			
			CoCGameState.displayWarningMsg = true;
			
		}//end display warning message
		
		health -= damage;
		
		//if health is empty
		if(health <= 0) 
		{
			
			// Further hits in the same frame, before the destroy takes effect, find it exploded.
			explode();
			
			
			
		}//end health <= 0
		
		healthPercentage = (float)health / maxHealth;
		
	}//
	
	public void explode() 
	{
		if(invincible == false && !exploded) 
		{
			exploded = true;
			
			
			//if the object has an explosion associated with it instantiate
			if(deathEffect != null) 
			{
				
				Instantiate(deathEffect, transform.position, Quaternion.identity);
				
			}
			
			//if the object has a parent, destroy the parent
			if(rootObject != null) 
			{
				
				Destroy(rootObject);
				
			}//end root object
			else //otherwise destroy the current object
			{
				
				Destroy(gameObject);
				
			}//end destroy game object
			
			
		}//end is not invincible
		
	}//
	
	/// <summary>
	/// Called from the HUD's GUI pass; each marker drawn adds to the on-screen counter for its
	/// priority.
	/// </summary>
	public void DrawTarget() 
	{
		
		if(cam == null) 
		{
			
			return;
			
		}//cam is not found
		
		//Grabs the object's current position and cnoverts from world into screen coordinates
		objectScreenPosition = cam.WorldToScreenPoint(transform.position);
		
		//if the z value is greater than 0 and the x < screenwidth - texture width so that the texture renders
		//inside the boundary of the screen
		if(objectScreenPosition.z > 0 && objectScreenPosition.x > 0 && objectScreenPosition.x < Screen.width - targetTexture.width 
		  && objectScreenPosition.y > 0 && objectScreenPosition.y < Screen.height - targetTexture.height) 
		{
			float xPos = 0.0f;
			float yPos = 0.0f;
			float width = 0.0f;
			float height = 0.0f;
			
			//Draw the gui
			if(targetTexture.name != "locator default") 
			{
				width = targetTexture.width / 3;
				height = targetTexture.height / 3;
				
				xPos = (objectScreenPosition.x - width);
				yPos = (Screen.height - objectScreenPosition.y - height);
				
				GUI.DrawTexture(new Rect(xPos, yPos, width, height), targetTexture);
				
				//Increment number of targets currently on screen
				if(priority == TargetDisplayPriority.HIGH) 
				{
					CoCGameState.currentHighTargetsOnScreen ++;
				}//end high priority
				else 
				{
					CoCGameState.currentLowTargetsOnScreen ++;
				}//end low priority
			}//end object is not player marker
			else 
			{
				width = targetTexture.width;
				height = targetTexture.height;
				
				xPos = (objectScreenPosition.x - targetTexture.width/2);
				yPos = (Screen.height - objectScreenPosition.y - targetTexture.height/2);
				
				GUI.DrawTexture(new Rect(xPos, yPos, width, height), targetTexture);
				
				//Increment number of targets currently on screen
				if(priority == TargetDisplayPriority.HIGH) 
				{
					CoCGameState.currentHighTargetsOnScreen ++;
				}//end high priority
				else 
				{
					CoCGameState.currentLowTargetsOnScreen ++;
				}//end low priority
			}
			
			
			//draws the health bar above cursor
			if(!invincible && healthBarBG != null && healthBarImg != null) 
			{
				
				//draw background
				GUI.DrawTexture(new Rect(xPos - 10, yPos - 10, targetTexture.width + 20, 6), healthBarBG);
				//draw current health level
				GUI.DrawTexture(new Rect(xPos - 8, yPos - 9, (targetTexture.width + 16)*healthPercentage, 4), healthBarImg);
				
			}//end not invincible
			
		}//end position on screen
		
	}//
	
	//For UI to display higher priority enemies first
	public enum TargetDisplayPriority
	 {
		 
		 HIGH = 0,
		 LOW = 1,
		 
	 };
	
}
