/*
 * Flies an enemy aircraft as a small state machine run once per frame. Awake applies difficulty
 * and sets pitch limits, and Start caches the player and derives the default and emergency turn
 * rates. Each Update first runs preStateMachine, which moves the plane, keeps it in bounds,
 * measures angles and distances, fires, and can force patrol or collision avoidance. Then the
 * handler for the current state picks targetVect and targetSpeed and steers with
 * turnAwayFromTargetVect. Trigger callbacks set the player-lock flag that moves chase into evade,
 * and OnDestroy reports the kill or a respawn.
 */
using UnityEngine;

public class AirUnitAI : MonoBehaviour 
{
	public float turnRate = 15f;
	public float maxPitch = 25f;
	public float speed = 150f;
	public float acceleration = 10f;
	public float maxSpeed = 250f;
	public float minSpeed = 125f;
	public float agroDistance = 3000f;
	public float chaseDistance = 400f;
	public float tetherDistance = 6000f;
	public float collisionAvoidanceDist = 400f;
	public float shootAngle = 1f;
	public float minAltAboveSurface = 250f;
	public float zigZagIntervalTime = 5f;
	/// <summary>
	/// Half-angle in degrees of the cone ahead of the nose in which a target named "Player" can be
	/// noticed or kept; DifficultySettings overwrites it.
	/// </summary>
	private float FOV = 45f;
	
	public GameObject player;
	public HealthBehaviour hp;
	public GunManager gunManager;
	public AIState state;
	public Transform guardPoint;
	public Vector3 targetVect;
	
	[HideInInspector]
	public Roll roll;

	private Vector3 startPos;
	private AIState prevState;
	private float zigZagTime;
	private float worldMinAlt;
	private float angleMeToPlayer;
	private float anglePlayerToMe;
	private float prevDistToPlayer;
	private float distToTether;
	private float defaultTurnRate;
	private float emergencyTurnRate;
	/// <summary>
	/// Starts large so the first frames do not fall inside the collision or audio ranges before
	/// updateDistances has run.
	/// </summary>
	private float distToPlayer = 999f;
	private float defaultSpeed;
	private float targetSpeed;
	private float minEulerX;
	private float maxEulerX;
	/// <summary>
	/// Seconds the lock flag survives after the reticle leaves the trigger.
	/// </summary>
	private float playerLockTimeout = 5f;
	private bool  playerHasLockon = false;
	private Transform myTransform;
	private Vector3 myPos;
	private Transform playerTransform;
	private Vector3 playerPos;
	/// <summary>
	/// Set only when the plane dies at full health, so OnDestroy asks for a respawn instead of
	/// counting a kill.
	/// </summary>
	private bool selfDestruct = false;

	void Awake()
	{
		// DifficultySettings writes to gunManager, so it must be found before that call; the
		// lookup tries this object first, then its children.
		if(gunManager == null)
		{
			gunManager = GetComponent<GunManager>();
			if(gunManager == null)
				gunManager = GetComponentInChildren<GunManager>();
		}
		
		myTransform = GetComponent<Transform>();
		myPos = myTransform.position;
		if(myPos.y < worldMinAlt)
		{
			myPos.y = MoveAirplane.maxAltitude;
			myTransform.position = myPos;
		}
		
		// Must run before the Euler limits below are derived, because it replaces maxPitch; on
		// hard, maxPitch 40 gives maxEulerX 320 and minEulerX 40.
		DifficultySettings();
		maxEulerX = 360f - maxPitch;
		minEulerX = maxPitch;

		//maps after 5 raycast for the surface altitude
		if(string.Compare(Application.loadedLevelName, "Map_5") > 0)
			InvokeRepeating("UpdateWorldMinAlt", 0f, 1f);
		else
			worldMinAlt = minAltAboveSurface;
	}
	
	/// <summary>
	/// Overwrites health, gun timing, FOV, turning, pitch, acceleration, shooting cone and lock
	/// timeout per difficulty; any other difficulty value keeps the inspector values.
	/// </summary>
	void DifficultySettings()
	{
		switch(CoCGameState.difficulty)
		{
			case CoCGameState.Difficulty.easy:
				hp.health = hp.maxHealth = 10;
				gunManager.fireRate = 3f;
				gunManager.lockonTime = 15f;
				gunManager.reloadTime = 30f;
				this.FOV = 20f;
				
				turnRate = 15f;
				maxPitch = 15f;
				acceleration = 5f;
				shootAngle = 1f;
				playerLockTimeout = 10f;
				break;
			
			case CoCGameState.Difficulty.medium:
				hp.health = hp.maxHealth = 20;
				gunManager.fireRate = 6f;
				gunManager.lockonTime = 10f;
				gunManager.reloadTime = 20f;
				this.FOV = 40f;
				
				turnRate = 30f;
				maxPitch = 30f;
				acceleration = 10f;
				shootAngle = 2f;
				playerLockTimeout = 6f;
				break;
			
			case CoCGameState.Difficulty.hard:
				hp.health = hp.maxHealth = 35;
				gunManager.fireRate = 12f;
				gunManager.lockonTime = 6f;
				gunManager.reloadTime = 15f;
				this.FOV = 60f;
				
				turnRate = 40f;
				maxPitch = 40f;
				acceleration = 15f;
				shootAngle = 3f;
				playerLockTimeout = 3f;
				break;
		}
	}
	
	void Start () 
	{
		if(player == null)
			player = GameObject.FindGameObjectWithTag("Player");
		playerTransform = player.GetComponent<Transform>();

		state = AIState.patrol;
		prevState = state;
		defaultSpeed = speed;
		targetSpeed = speed;
		startPos = myPos;
		targetVect = startPos;
		defaultTurnRate = turnRate;
		// Both rates are captured after DifficultySettings, so on medium the default is 30 and the
		// emergency rate is 120 degrees per second.
		emergencyTurnRate = turnRate * 4f;
		gunManager.setTarget(player);
	}
	
	void Update()
	{
		if(CoCGameState.gameState == CoCGameState.GameState.gPause) return; 

		//try/catch handles if no player is alive
		try
		{
			preStateMachine();
			switch(state)
			{
				case AIState.patrol:
					patrolState();
					break;
			
				case AIState.chase:
					chaseState();
					break;
			
				case AIState.evade:
					evadeState();
					break;
					
				case AIState.avoidCollision:
					avoidCollision();
					break;
				
				default:
					state = AIState.patrol;
					break;
			}
		}catch{}
	}

	/// <summary>
	/// Shared per-frame work done before any state runs. turnRate is reset here so a state's change
	/// lasts only one frame. The tether and aggro test uses the distances from the previous frame,
	/// because updateDistances runs later in this method.
	/// </summary>
	void preStateMachine()
	{
		myPos = myTransform.position;
		turnRate = defaultTurnRate;
		updateSpeed();
		myTransform.Translate(Vector3.forward * speed * Time.deltaTime);
		LimitPlayfield();
		
		if(distToTether > tetherDistance || distToPlayer > agroDistance)
			state = AIState.patrol;
		
		if(player != null)
		{
			playerPos = playerTransform.position;
			Vector3 DirToPlayer = playerPos - myPos;
			Vector3 DirOfMe = myTransform.forward;
			// Angle between this plane's nose and the line to the player; 0 means the player is
			// dead ahead.
			angleMeToPlayer = Vector3.Angle(DirToPlayer, DirOfMe);
			
			DirToPlayer = myPos - playerPos;
			DirOfMe = playerTransform.forward;
			// Angle between the player's nose and the line from the player to this plane; 0 means
			// the player points straight at it.
			anglePlayerToMe = Vector3.Angle(DirToPlayer, DirOfMe);
	
			updateDistances();
			shootTarget();
			
			// prevState is saved so avoidCollision can hand control back once the gap stops
			// shrinking.
			if(distToPlayer <= collisionAvoidanceDist && state != AIState.avoidCollision)
				if(collisionPredicted())
				{
						prevState = state;
						state = AIState.avoidCollision;
				}
			
			// The sound starts within twice the avoidance range, which is 800 units with the
			// default 400.
			if(distToPlayer <= collisionAvoidanceDist * 2f && !audio.isPlaying)
				audio.Play();
		}
	}
	
	void updateDistances()
	{
		prevDistToPlayer = distToPlayer;
		distToPlayer = Vector3.Distance(playerPos, myPos);
		
		if(guardPoint != null)
			distToTether = Vector3.Distance(myPos, guardPoint.position);
		else
			distToTether = Vector3.Distance(myPos, startPos);
	}
	
	/// <summary>
	/// Clamps targetSpeed into [minSpeed, maxSpeed], then moves speed toward it by acceleration per
	/// second without overshooting. For example, speed 150, target 250, acceleration 10 and a 0.02
	/// s frame give 150.2.
	/// </summary>
	void updateSpeed()
	{
		if(targetSpeed > maxSpeed)
			targetSpeed = maxSpeed;
		else if(targetSpeed < minSpeed)
			targetSpeed = minSpeed;
		
		if(speed < targetSpeed)
		{
			speed += acceleration * Time.deltaTime;
			if(speed > targetSpeed)
				speed = targetSpeed;
		}
		else if(speed > targetSpeed)
		{
			speed -= acceleration * Time.deltaTime;
			if(speed < targetSpeed)
				speed = targetSpeed;
		}
	}
	
	/// <summary>
	/// Casts down from the plane, no farther than its current height, and sets the floor to the hit
	/// height plus minAltAboveSurface; on a miss the previous floor stays.
	/// </summary>
	void UpdateWorldMinAlt()
	{
		RaycastHit hit = new RaycastHit();
		Ray ray = new Ray(myTransform.position, Vector3.down);
		if(Physics.Raycast(ray, out hit, myTransform.position.y, 1041))
			worldMinAlt = hit.point.y + minAltAboveSurface;
	}
	
	void patrolState()
	{
		// A target named "Player" must also be inside the FOV cone to be noticed; any other target
		// only needs to be within range.
		if(player.name == "Player")
		{
			if(angleMeToPlayer <= FOV && distToPlayer <= agroDistance && distToTether <= tetherDistance)
			{
				state = AIState.chase;
				return;
			}
		}
		else
		{
			if(distToPlayer <= agroDistance && distToTether <= tetherDistance)
			{
				state = AIState.chase;
				return;
			}
		}
		
		// A new random target speed is drawn every frame while patrolling, so speed wanders
		// between the limits.
		targetSpeed = Random.Range(minSpeed, maxSpeed);
		
		if(guardPoint != null)
		{
			if(distToTether >= chaseDistance)
			{
				targetVect = guardPoint.position;
				turnAwayFromTargetVect(false);
			}
			else
			{
				// Inside chaseDistance of the guard point it aims at a point 100 units along the
				// guard's local up axis, which keeps the plane circling above instead of diving
				// onto the point.
				targetVect = guardPoint.TransformPoint(Vector3.up * 100f);
				turnAwayFromTargetVect(false);
			}
		}
		else if(player != null)
		{
			// With no guard point it steers toward the player's position even while patrolling;
			// turnAwayFromTargetVect(false) turns toward targetVect.
			targetVect = playerPos;
			turnAwayFromTargetVect(false);
		}
		else
		{
			targetVect = startPos;
			turnAwayFromTargetVect(false);
		}
	}
	
	void chaseState()
	{
		//Player has changed planes or died
		if(player == null || (player.name == "Player" && angleMeToPlayer > FOV))
		{
			state = AIState.patrol;
			return;
		}
		
		if(playerHasLockon)
		{
			state = AIState.evade;
			return;
		}
		
		// Both branches aim at the player; the close branch raises the aim 100 units when this
		// plane is faster than the player, or lowers it by 100 if going up would reach the
		// altitude ceiling.
		if(distToPlayer >= chaseDistance)
			targetVect = playerPos;
		else
		{
			targetVect = playerPos;
			if(speed > Throttle.speed)
				targetVect.y = (targetVect.y + 100f < MoveAirplane.maxAltitude)? targetVect.y + 100f: targetVect.y - 100f;
		}
		turnAwayFromTargetVect(false);
		
		// Close and nearly dead ahead (within a third of FOV, about 13.3 degrees on medium), it
		// matches the player's throttle speed, or slows to minSpeed for a target with another
		// name; otherwise it flies at maxSpeed.
		if(distToPlayer <= chaseDistance && angleMeToPlayer < FOV / 3f)
		{
			if(player.name == "Player")
				targetSpeed = Throttle.speed;
			else
				targetSpeed = minSpeed;
		}
		else
			targetSpeed = maxSpeed;
	}
	
	/// <summary>
	/// Zigzags while the player holds a lock, at a third of the default turn rate. With a 5 s
	/// interval it turns away for 0 to 5 s and toward the player for 5 to 10 s, then the timer
	/// wraps.
	/// </summary>
	void evadeState()
	{
		if(!playerHasLockon)
		{
			state = AIState.patrol;
			return;
		}
		
		targetVect = playerPos;
		targetSpeed = Throttle.speed;
		turnRate = defaultTurnRate/3f;
		zigZagTime += Time.deltaTime;
		if(zigZagTime < zigZagIntervalTime)
			turnAwayFromTargetVect(true);
		else
			turnAwayFromTargetVect(false);
		
		if(zigZagTime >= (zigZagIntervalTime* 2f))
			zigZagTime = 0f;
	}
	
	/// <summary>
	/// Predicts a collision when the two pointing angles differ by under 15 degrees; for example,
	/// 10 and 20 degrees differ by 10 and count.
	/// </summary>
	bool collisionPredicted()
	{
		bool predictCollision = false;
		if(Mathf.Abs(angleMeToPlayer - anglePlayerToMe) < 15f)
			predictCollision = true;
		
		return predictCollision;
	}
	
	void avoidCollision()
	{
		// The avoidance ends once the distance stops shrinking; if the saved state was avoidance
		// itself, patrol is used so the state cannot loop.
		if(distToPlayer >= prevDistToPlayer)
		{
			if(prevState == AIState.avoidCollision)
				prevState = AIState.patrol;
			
			state = prevState;
			return;
		}
		
		turnRate = emergencyTurnRate;
		targetSpeed = minSpeed;
		targetVect = playerPos;
		turnAwayFromTargetVect(true);
	}
	
	/// <summary>
	/// Rotates the nose toward targetVect, or away from it when turnAway is true, because a
	/// negative step in RotateTowards rotates away. Leaving the altitude band overrides the target:
	/// below the floor it levels the roll and climbs at the emergency rate, and above the ceiling
	/// it dives and clamps the height.
	/// </summary>
	void turnAwayFromTargetVect(bool turnAway)
	{
		float singleStep = 0f;
		Vector3 newDir;
		
		if(myPos.y < worldMinAlt)
		{
			roll.rollState = RollState.levelOut;
			newDir = Vector3.up;
			singleStep = Mathf.Deg2Rad * emergencyTurnRate * Time.deltaTime;
		}
		else if(myPos.y > MoveAirplane.maxAltitude)
		{
			newDir = Vector3.down;
			singleStep = Mathf.Deg2Rad * emergencyTurnRate * Time.deltaTime;
			myPos = myTransform.position;
			myPos.y = MoveAirplane.maxAltitude;
			myTransform.position = myPos;
		}
		else
		{
			newDir = targetVect - myPos;
			newDir.Normalize();
			singleStep = Mathf.Deg2Rad * turnRate * Time.deltaTime;
			if(turnAway)
				singleStep *= -1f;
		
			// localEulerAngles.x is in 0 to 360, and nose-up pitch reads just under 360. With
			// maxPitch 25, values from 167.5 to 335 are eased back to 335, and values from 25 to
			// 167.5 are eased back to 25.
			float currentXEuler = myTransform.localEulerAngles.x;
			Vector3 euler;
			if(currentXEuler < maxEulerX && currentXEuler > maxEulerX * 0.5f)
			{
				euler = myTransform.localEulerAngles;
				euler.x = maxEulerX;
				myTransform.localEulerAngles = Vector3.Lerp(myTransform.localEulerAngles, euler, Time.deltaTime * 2f);
			}
			if(currentXEuler > minEulerX && currentXEuler < maxEulerX * 0.5f)
			{
				euler = myTransform.localEulerAngles;
				euler.x = minEulerX;
				myTransform.localEulerAngles = Vector3.Lerp(myTransform.localEulerAngles, euler, Time.deltaTime * 2f);
			}
		}
		
		myTransform.forward = Vector3.RotateTowards(myTransform.forward, newDir, singleStep, 0f);
	}
	
	/// <summary>
	/// Guns fire every frame the player sits inside the shootAngle cone and within aggro range.
	/// Lock time builds up only while aimed and resets as soon as the aim is lost, so a missile
	/// needs lockonTime seconds of unbroken aim.
	/// </summary>
	void shootTarget()
	{
		if(angleMeToPlayer <= shootAngle && distToPlayer <= agroDistance)
		{
			gunManager.shootGun();
			gunManager.curlockonTime += Time.deltaTime;
			if(gunManager.curlockonTime >= gunManager.lockonTime)
				gunManager.shootMissile();
		}
		else
			gunManager.curlockonTime = 0f;
	}
	
	/// <summary>
	/// The playfield is a square from -boundary to +boundary on x and z. Outside it, the plane
	/// turns at the emergency rate toward the centre at its own height, which changes heading
	/// without changing altitude.
	/// </summary>
	void LimitPlayfield()
	{
		float boundary = MoveAirplane.boundary;
		bool limitField = false;
		if(myPos.x >= boundary)
			limitField = true;
		else if(myPos.x <= -boundary)
			limitField = true;
		
		if(myPos.z >= boundary)
			limitField = true;
		else if(myPos.z <= -boundary)
			limitField = true;
		
		//pull back into playfield
		if(limitField)
		{
			Vector3 newDir = myTransform.forward;
			Vector3 playfieldCtr = new Vector3(0, myTransform.position.y, 0);
			Vector3 dirToCtr = playfieldCtr - myTransform.position;
			dirToCtr.Normalize();
			float singleStep = Mathf.Deg2Rad * emergencyTurnRate * Time.deltaTime;
			newDir = Vector3.RotateTowards(transform.forward, dirToCtr, singleStep, 0f);
			myTransform.forward = newDir;
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		// The player's reticle entering the trigger counts as a lock; it clears playerLockTimeout
		// seconds after exiting, unless the reticle comes back first.
		if(other.name == "ReticleCollider")
		{
			playerHasLockon = true;
			// Cancels a pending clear, so leaving and re-entering within the timeout keeps the
			// lock unbroken.
			CancelInvoke("PlayerDoesntHaveLockon");
		}
		
		//need to make sure explosion doesn't harm enemy
		else if(other.tag != "Missile")
		{
			//if the enemy still has full health it self destructs,
			//otherwise it takes lethal damage
			if(hp.health == hp.maxHealth)
			{
				selfDestruct = true;
				hp.explode();
			}
			else
				hp.decHealth(9999);
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.name == "ReticleCollider")
			Invoke("PlayerDoesntHaveLockon", playerLockTimeout);
	}
	
	void PlayerDoesntHaveLockon()
	{
		playerHasLockon = false;
	}
	
	/// <summary>
	/// Full-health self-destruct requests a respawn; a damaged plane counts as destroyed; a plane
	/// destroyed at full health without the flag reports nothing.
	/// </summary>
	void OnDestroy()
	{
		if(selfDestruct)
		{
			try
			{
				CoCGameState.enemySpawner.forceRespawn();
			}catch{}
		}
		//not self destructing
		else if(hp.health < hp.maxHealth)
			CoCGameState.airplaneDestroyed();
	}
}
