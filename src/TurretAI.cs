using UnityEngine;

[RequireComponent(typeof(GunManager))]

public class TurretAI : MonoBehaviour {
	public GameObject target;
	public GunManager gunManager;
	public HealthBehaviour hb;
	public float turnRate = 90f; // degrees per second
	public float shootAngle = 1f; // how far off target this object can be and still shoot
	
	private Transform myTransform;
	private Quaternion startRot;
	private float distToTarget = 99999f;
	private float agroDistance = 1000f;
	
	private float angleMeToTarget; // for debugging, view how close we are to shooting angle
	
	
	// Use this for initialization
	void Start () {
		myTransform = GetComponent<Transform>();
		if(gunManager == null) {
			gunManager = GetComponent<GunManager>();
		}
		
		// look for AI target
		if(target == null) {
			// search for airplane
			MoveAirplane airObj = FindObjectOfType(typeof(MoveAirplane)) as MoveAirplane;
			if(airObj != null) {
				target = airObj.gameObject;
			}
			// AI target not found, display error
			if(target == null) {
				Debug.LogError("No target for: " + name);
			}
		}
		if(hb==null) {
			// find healthbehaviour on object
			hb = GetComponent<HealthBehaviour>();
			// look for healthbehaviour on child object
			if(hb==null) {
				hb = GetComponentInChildren<HealthBehaviour>();
			}
		}
			
		// adjust difficulty settings if non-medium
		DifficultySettings();
		
		// send target info to gun
		gunManager.setTarget(target);
		
		// record starting rotation
		startRot = myTransform.rotation;
		// convert degrees to radians
		turnRate *= Mathf.Deg2Rad;
		
		// update distance every 5 seconds, so AI can activate if player gets close
		InvokeRepeating("updateDistances", Random.Range(3,6), 5);
	}
	
	/// <summary>
	/// Scales turret and gun values by difficulty; must run after gunManager and hb are found and
	/// before turnRate becomes radians.
	/// </summary>
	void DifficultySettings() {
		float tempTurnRate = turnRate;
		float tempAgroDis = agroDistance;
		float tempShootAngle = shootAngle;
		float tempFireRate = gunManager.fireRate;
		float tempLockTime = gunManager.lockonTime;
		float tempReload = gunManager.reloadTime;
		float tempHealth = 0f;
		
		
		if(hb!=null) {
			tempHealth = hb.health;
		}
		
		// adjust difficulty settings if non-medium
		switch(CoCGameState.difficulty) {
			
		case CoCGameState.Difficulty.easy:
			turnRate = tempTurnRate * 0.5f;
			shootAngle = tempShootAngle * 0.5f;
			agroDistance = tempAgroDis * 0.5f;
			gunManager.fireRate = tempFireRate * 0.5f;
			gunManager.lockonTime = tempLockTime * 2f;
			gunManager.reloadTime = tempReload * 2f;
			if(hb != null) {
				int newhp;
				// Halving can truncate to zero, so easy health is held at least 1 to keep the
				// turret alive.
				newhp = (int)(tempHealth * 0.5f);
				if(newhp<=0) { newhp=1; }
				hb.health = hb.maxHealth = newhp;
			}
			break;
			
		case CoCGameState.Difficulty.medium:
			// keep as is
				
			break;
			
		case CoCGameState.Difficulty.hard:
			turnRate = tempTurnRate * 2f;
			shootAngle = tempShootAngle * 2f;
			agroDistance = tempAgroDis * 1.5f;
			gunManager.fireRate = tempFireRate * 2f;
			gunManager.lockonTime = tempLockTime * 0.5f;
			gunManager.reloadTime = tempReload * 0.5f;
			if(hb != null) {
				// Hard doubles health with no floor, so a starting health of 0 stays 0.
				hb.health = hb.maxHealth = (int)(tempHealth * 2f);
			}
			break;
			
		}
	}
	
	void Update() {
		// Paused frames skip tracking and lock-on so curlockonTime does not grow during a pause.
		if(CoCGameState.gameState == CoCGameState.GameState.gPause) {
			return;
		}
		// no target so just exit
		if(target == null) {
			return;
		}
		// if target within agro distance, track and shoot
		if(distToTarget <= agroDistance) {
			// rotate towards target and shoot if within angle range
			rotateTowardsTarget();
			shootTarget();
			
		} else {
			//ignore except for hard
			if(CoCGameState.difficulty != CoCGameState.Difficulty.hard) {
				myTransform.rotation = startRot;
			}
		}
	}
	
	// update distance between turret and target
	void updateDistances() {
		// Disabling stops Update but not InvokeRepeating, so this keeps running and can re-enable
		// the turret.
		if(target != null) {
			gunManager.setTarget(target);
			distToTarget = Vector3.Distance(target.transform.position, myTransform.position  );
			if (distToTarget <= agroDistance) {
				// activate turret
				enabled = true;
			} else {
				// deactivate turret
				myTransform.rotation = startRot;
				enabled = false;
			}
		} else {
			myTransform.rotation = startRot;
			enabled = false;
		}
	}
	
	// rotate towards the targeted object at a specific rate
    void rotateTowardsTarget() {
		Vector3 directionVec = target.transform.position - myTransform.position;
		
		// angle between target and me
		angleMeToTarget = Vector3.Angle(directionVec, myTransform.forward);
		
		directionVec.Normalize();
		
		// turnRate is radians per second here, as RotateTowards expects; 90 degrees gives about
		// 1.57 per second.
		float distToRotateThisFrame = turnRate * Time.deltaTime;

		// A zero magnitude delta means only the direction changes, never the length.
		myTransform.forward = Vector3.RotateTowards(myTransform.forward,directionVec,distToRotateThisFrame,0.0f);
    }
	
	// shoot iff in range
	void shootTarget() {
		// if within angles of target, shoot
		if(angleMeToTarget <= shootAngle) {
			// shoot
			gunManager.shootGun();
			// Lock-on builds only while inside shootAngle; every frame at or past lockonTime fires
			// another missile until the angle is lost.
			gunManager.curlockonTime += Time.deltaTime; // increase lockontime when in angle
			if(gunManager.curlockonTime >= gunManager.lockonTime) {
				gunManager.shootMissile();
			}
			
		} else {
			gunManager.curlockonTime = 0f; // reset lockon time
		}
		
		
	}
	
	void OnDestroy() {
		if(hb!=null) {
			// Only a turret destroyed with health at zero or below counts, so removing it any
			// other way is not reported.
			if(hb.health <= 0) {
				CoCGameState.turretDestroyed();
			}
		}
	}

		


}
