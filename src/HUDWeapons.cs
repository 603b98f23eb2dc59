using UnityEngine;

/// <summary>
/// Draws the on-screen fire buttons, the ammo count, the pause button and the flashing warning
/// overlay, and also reads keyboard fire.
/// </summary>
public class HUDWeapons : MonoBehaviour 
{
	
	public GunManager gunManager;
	public Texture2D HUDLightOn;
	public Texture2D HUDLightOff;
	public Texture2D pauseButton;
	
	
	private Texture2D currentHUD;
	
	private Rect gunButton;
	private Rect missileButton;
	private Rect missileAmmo;
	
	private float curTimeFlash = 0.0f;
	
	private bool lightOn = false;
	
	// Use this for initialization
	private void Start () 
	{
		
		//the missile button will be a rectangle at the bottom of the left side, 1/4 of the screen
		//width wide and 1/4 of the screen height high
		float x1 = 0;
		// Integer division, so on a 1080-pixel-high screen each button is 270 pixels high and its
		// top edge sits at 810.
		float y1 = Screen.height/4;
		float x2 = Screen.height - y1;
		float y2 = Screen.width /4;
		// The name order is swapped: x2 is the top and y2 the width, so this is a quarter-width
		// box in the bottom-left corner.
		missileButton = new Rect(x1, x2, y2, y1);
		
		y2 = Screen.width/4;
		x1 = Screen.width-y2;
		y1 = Screen.height/4;
		x2 = Screen.height - y1;
		// The same size box, anchored in the bottom-right corner.
		gunButton = new Rect(x1, x2, y2, y1);
		
		x1 = Screen.width/23;
		x2 = Screen.height - 3.5f*Screen.height/9;
		y2 = Screen.width/10;
		y1 = 100;
		
		missileAmmo = new Rect(x1, x2, y2, y1);
		
	}//
	
	void Update() 
	{
		
		//if the light texture should be flashing
		if(MissileIncoming.flashHUD) 
		{
			
			curTimeFlash += Time.deltaTime;
			
			// A 2 s cycle: lit during the first second and dark during the second.
			if(curTimeFlash > 2.0f) 
			{
				
				curTimeFlash = 0.0f;
				
			}
			
			if(curTimeFlash < 1.0f) {
				
				lightOn = true;
				
			}
			else 
			{
				lightOn = false;
				
				
			}
			
			//set texture based off light state
			if(lightOn) 
			{
				
				currentHUD = HUDLightOn;
				
			}//end light on
			else 
			{
				
				currentHUD = HUDLightOff;
				
				
			}//end light if off
			
		}//end flash hud state is true
		else 
		{
			
			currentHUD = HUDLightOff;
			
			curTimeFlash = 0.0f;
			
		}//end flash hud state is false
		
	}//
	
	void OnGUI() 
	{
		
		// OnGUI runs several times per frame, so the key release is read on the repaint alone.
		if (Input.GetKeyUp (KeyCode.R) && Event.current.type == EventType.Repaint)
		{
			gunManager.missileAmmo += 10;
		}
		
		GUI.contentColor = new Color(1.0f, 0.5f, 0.0f);
		
		GUI.depth = 2;
		
		DrawGuns();
		DrawMissiles();
		
		// Drawn after the buttons, so the full-screen overlay sits on top of them.
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), currentHUD);
		//Label for ammo count
		GUI.Label(missileAmmo, gunManager.missileAmmo.ToString());
		
		GUIStyle style = new GUIStyle();
		style.normal.background = pauseButton;
		//pause button;
		if(GUI.Button(new Rect(0, Screen.height / 6, Screen.width * 0.1f, Screen.width * 0.1f), string.Empty, style)) 
		{
			CoCGameState.gameState = CoCGameState.GameState.gPause;
			
			MenuManager.menuState = MenuManager.MenuState.none;
		}
		
	}//
	
	private void DrawGuns() 
	{
		
		// RepeatButton reports true for as long as it is held, giving continuous fire limited by
		// GunManager's rate.
		if(GUI.RepeatButton(gunButton, string.Empty)) 
		{
			
			if(gunManager != null) 
			{
				
				gunManager.shootGun();
				
			}//end gun manager not null
			
			
		}//end button pressed
		
		else if (Input.GetKey (KeyCode.Space)) // keyboard also
		{
			gunManager.shootGun();
			
		}//end button pressed
		
	}//
	
	private void DrawMissiles() 
	{
		
		if(GUI.Button(missileButton, string.Empty)) 
		{
			
			if(gunManager != null && gunManager.missileAmmo >0) 
			{
				
				gunManager.shootMissile();
				
			}//end missile not null
			
		}//end button pressed
		
		else if (Input.GetKey (KeyCode.LeftShift) && gunManager.missileAmmo > 0) // keyboard also
		{
			gunManager.shootMissile();
			
		}//end button pressed
		
	}//
	
	
}//end class
