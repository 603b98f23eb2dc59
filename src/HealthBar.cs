using UnityEngine;

/// <summary>
/// Draws the player health bar with a trailing section that shrinks over time after damage.
/// </summary>
public class HealthBar : MonoBehaviour{
	
	public Texture2D healthTexture; // health bar texture
	public Texture2D drainingTexture; //drainging health bar texture
	public float drainSpeed = 10.0f; //speed at which the "draining" health bar depletes
	
	private HealthBehaviour healthBhvr;
	
	private int lastHealthValue;
	private int maxHealth;
	
	private float healthPercentage;
	private float drainPercentage;
	private float healthToDrain;
	
	private float healthBarWidth;
	
	// Use this for initialization
	private void Start () 
	{
		healthBhvr = GetComponent<HealthBehaviour>();
		
		if(healthBhvr == null) 
		{
			Destroy(this);
			return;
		}
		
		lastHealthValue = healthBhvr.health;
		// Full health at Start is the reference for 100%, so later difficulty changes to maxHealth
		// are not seen here.
		maxHealth = healthBhvr.health;
		
		healthPercentage = 1.0f;
		healthToDrain = 0.0f;
		
		healthBarWidth = Screen.width / 2 + 3;
	}//
	
	// Update is called once per frame
	private void Update () 
	{
		if(healthBhvr == null) 
		{
			return;
		}
		
		//verify the last health value vs current health value

		if(healthBhvr.health != lastHealthValue) 
		{
			
			// Damage is added as a fraction of the maximum, so 25 of 100 lost adds 0.25; healing
			// subtracts and is floored at 0.
			healthToDrain += (float)(lastHealthValue - healthBhvr.health) / maxHealth; // add to current value 
			if(healthToDrain <= 0.0f) 
			{
				healthToDrain = 0.0f;
			}
			
			lastHealthValue = healthBhvr.health;
			
			healthPercentage = (float)lastHealthValue / maxHealth;
			healthBarWidth = Screen.width /2 * healthPercentage;
			
		}
		
		if(healthToDrain >= 0.0f) 
		{

			if(Time.timeScale != 0)
			{
				// The default drainSpeed of 10 removes 10% of the bar per second.
				healthToDrain -= (drainSpeed / 100.0f) * Time.deltaTime;
			}
			else
			{
				// While time is frozen the drain still moves by a fixed 0.0015 per frame, so the
				// bar keeps shrinking when paused.
				healthToDrain -= (drainSpeed / 100.0f) * 1.5f /100.0f;
				
				
			}//end deplete the bar
			
			if(healthToDrain <= 0.0f) 
			{
				healthToDrain = 0.0f;
				
			}// draining value is zero
		
		}//end is greater than zero
		
	}//
	
	
	private void OnGUI() 
	{
		GUI.depth = 3;
		if(CoCGameState.gameState != CoCGameState.GameState.gPause) 
		{
			GUI.DrawTexture(new Rect((2.5f*Screen.width / 10.0f), Screen.height - (Screen.height/9 - 10), healthBarWidth
				, (Screen.height/8)), healthTexture);
			
			if(healthToDrain > 0.0f) 
			{
				
				
				// The draining part starts where the health part ends, so together they show the
				// health as it was before the hit.
				GUI.DrawTexture(new Rect((2.5f*Screen.width / 10.0f) + healthBarWidth, Screen.height - (Screen.height/9 - 10), Screen.width/2 * healthToDrain
					, (Screen.height/8)), drainingTexture);
				
			}
			
		}
	}//
}
