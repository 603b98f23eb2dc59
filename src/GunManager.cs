using UnityEngine;

/// <summary>
/// Fires alternating guns at a set rate and missiles from two pods that each reload on their own.
/// </summary>
public class GunManager : MonoBehaviour 
{
	public GameObject Missile;
	public AudioClip missileSound;
	public float fireRate = 10.0f;
	public float reloadTime = 2.0f;
	
	public GameObject Bullet;
	public AudioClip bulletSound;
	
	public Transform LeftGunPos;
	public Transform RightGunPos;
	
	public Transform LeftMissilePos;
	public Transform RightMissilePos;
	
	public int missileAmmo = 100;
	
	public float lockonTime;
	[HideInInspector]
	public float curlockonTime;
	
	private GameObject target;
	
	private CameraCustom camera;
	
	
	private float bulletSoundTime;
	private float curFireRate;
	private float leftReloadTime;
	private float rightReloadTime;
	private float nextShootTime;
	
	private bool reloadingLeft;
	private bool reloadingRight;
	private bool shootLeftGun;
	private bool bulletSoundPlaying;
	
	private bool isPlayer = false;
	
	// Use this for initialization
	private void Start () 
	{
	
		if(Missile == null && Bullet == null) 
		{
			
			Debug.LogError("No weapons to shoot");		
			
		}
		
		if(name == "Player") 
		{
			
			isPlayer = true;
			
			GameObject mainCam = GameObject.FindGameObjectWithTag("MainCamera");
		
			if(mainCam != null && mainCam.GetComponent<CameraCustom>() != null) 
			{
				
				camera = mainCam.GetComponent<CameraCustom>();
				
			}//end camera component not null
			else 
			{
				
				Debug.LogError("No camera found");
			}
						
		}//end isPlayer
		
		
		// Allows the first shot straight away.
		nextShootTime = Time.time;
		
	}//
	
	// Update is called once per frame
	private void Update () 
	{
		//checks to see when the missiles can be reloaded
		reloadMissiles();
		
		//check that the bullet sound has played for its full length
		if(bulletSoundPlaying && bulletSound != null) 
		{
			
			bulletSoundTime += Time.deltaTime;
			
			// The sound latch clears after a tenth of the clip, so a 1 s clip can restart every
			// 0.1 s while firing.
			if(bulletSoundTime >= bulletSound.length / 10.0f) 
			{
				
				bulletSoundTime = 0.0f;
				bulletSoundPlaying = false;
				
			}//end reset sound tiem
			
		}//end clip playing
		
	}//
	
	public void setTarget(GameObject Target) 
	{
		
		target = Target;
		
	}//
	
	public void shootGun() 
	{
		Quaternion rot = transform.rotation;
		
		
		if(Bullet  != null && Time.time >= nextShootTime) 
		{
			Vector3 gunPos = transform.position;
			
			// If the side's transform is missing, the flag is not toggled and every shot comes
			// from the object's own position.
			if(shootLeftGun) 
			{
				
				if(LeftGunPos != null) 
				{
					
					gunPos = LeftGunPos.transform.position;
					rot = LeftGunPos.transform.rotation;
					shootLeftGun = false;
					
				}
				
			}//end left side shoot
			else 
			{
				
				if(RightGunPos != null) 
				{
					
					gunPos = RightGunPos.transform.position;
					rot = RightGunPos.transform.rotation;
					shootLeftGun = true;
					
				}//end right gun pos not null
				
			}//end right side shoot
			
			// In the forward view, shots follow the camera so they go where the player is looking.
			if(isPlayer && camera != null && CameraCustom.camView == CamView.front) 
			{
				
				rot = camera.transform.rotation;
				
				
			}//end player in first person shooting
			
			GameObject bullet = Instantiate(Bullet, gunPos, rot) as GameObject;
			
			if(bullet != null && bullet.GetComponent<BulletObject>() != null) 
			{
				
				bullet.GetComponent<BulletObject>().ignoreTag = gameObject.tag;
				
				//The bullet will have an ignore tag so the player will not collide or try to follow the wrong object
				
				bullet.GetComponent<BulletObject>().setTarget(target);
				//pass the target to the bullet data scripts
			
				
				//sets the next time the player will be able to shoot after instantiating a bullet
				//only sets time when not zero normally zero is for infinite fire rate
				//this can be used for debugging purposes and creates weird instancing where it can instance an infinite number of bullets
				//if the fire rate is set too high
				if(fireRate != 0.0f) 
				{
					
					// At fireRate 10 the next shot is allowed 0.1 s later; a rate of 0 means no
					// limit at all.
					nextShootTime = Time.time + 1.0f/fireRate;
					
					
				}//end fire rate not zero
				
				
			}
			else 
			{
				
				Debug.Log("Failed to Instantiate Bullet");
				
				
			}//end bullet is null or does not have bullet object script
			
			
			if(bulletSoundPlaying == false && audio != null && bulletSound != null) 
			{
				
				audio.PlayOneShot(bulletSound);
				bulletSoundPlaying = true;
				
				
			}//end play sound
				
		}
		
		
	}//
	
	public void shootMissile() 
	{
		
		// Ammo is not checked here; callers check missileAmmo before calling.
		if(Missile != null)
		{
			
			Vector3 missilePos = transform.position;
			// The left pod is used first; if both pods are reloading the call does nothing.
			if(!reloadingLeft) 
			{
				
				if(LeftMissilePos != null) 
				{
					
					missilePos = LeftMissilePos.transform.position;
					
				}//end left missile not null
				
				instaniateMissile(missilePos);
				
				// Reloading is set even if instantiation failed, so a failed launch still uses up
				// the pod for reloadTime.
				reloadingLeft = true;
				
			}//end left reloading
			else if(!reloadingRight) 
			{
				
				if(RightMissilePos != null) 
				{
					
					missilePos = RightMissilePos.transform.position;
					
				}//end right missile not null
				
				instaniateMissile(missilePos);
				
				reloadingRight = true;
				
				
			}//end right reloading
			
		}//end missile not null
		
		
		
	}//
	
	private void instaniateMissile(Vector3 position) 
	{
		
		Quaternion rot = transform.rotation;
			
		if(isPlayer && camera != null && CameraCustom.camView == CamView.front) {
			
			rot = camera.transform.rotation;
			
		}
		
		
		GameObject missile = Instantiate(Missile, position, rot) as GameObject;
		
		
		if(missile != null && missile.GetComponent<MissileObject>() != null) {
			
			missile.GetComponent<MissileObject>().setTarget(target);
			//pass the target to the missile data scripts
			missile.GetComponent<MissileObject>().setParent(gameObject);
			//pass the weapon manager to the missile so that missiles can update how many missiles are in ammo if needed
			
			
			
			
			missile.GetComponent<MissileObject>().ignoreTag  = gameObject.tag;
			
			
			// Ammo is taken only once the missile exists and has its script.
			missileAmmo --;
			
			if(audio != null && missileSound != null) 
			{
				
				audio.PlayOneShot(missileSound);
				
			}//play audio
			
		}
		else 
		{
			Debug.Log("Failed to Instantiate Missile");
			
		}
		
		
	}//
	
	/// <summary>
	/// Each pod counts its own timer, so both can be reloading at once.
	/// </summary>
	private void reloadMissiles() 
	{
		
		//once a left missile has been fired wait for it to reload by increasing the reload timer
		//until it is equal to or greater than the designated reload time. Once able to fire again
		//set missile reloading to false and reset timer.
		if(reloadingLeft) {
		
			leftReloadTime += Time.deltaTime;
			
			if(leftReloadTime >= reloadTime) {
			
				reloadingLeft = false;
				leftReloadTime = 0.0f;
				
			}
			
			
		}
		
		if(reloadingRight) {
		
			rightReloadTime += Time.deltaTime;
			
			if(rightReloadTime >= reloadTime) {
			
				reloadingRight = false;
				rightReloadTime = 0.0f;
				
			}
			
			
		}
		
	}//
	
}
