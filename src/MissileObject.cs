/*
 * Moves a projectile forward each frame and destroys it with an optional explosion when its
 * lifetime ends or it hits a collider whose tag is not excluded. Steering starts once it is
 * heatSeekDelayDistance from the object given to setParent. A target named "Player" with
 * MissileIncoming is told once when close. Without a parent it steers from the first frame.
 */
using UnityEngine;

public class MissileObject : MonoBehaviour {
	public int damage = 2;
	public int speed = 300;
	public float turnRate = 20f;
	public GameObject target;
	public GameObject explosionEffect;
	public float lifeSpan;
	public float heatSeekDelayDistance;
	private float distanceToParent;
	private float distanceToTarget;
	[HideInInspector]
	public string ignoreTag;
	private float notifyDistance = 300f; // distance off target that target will be notified
	
	private GameObject parent;
	private float maxLifeSpan;
	private Vector3 velocity;
	private Transform myTransform;
	private bool playerNotified = false;
	
	private void Awake() {
		myTransform = transform.GetComponent<Transform>();
	}
	
	private void Start() {
		// The inspector lifeSpan becomes the limit and the field is reused as elapsed time.
		maxLifeSpan = lifeSpan;
		lifeSpan = 0f; // leave start with 0
		velocity = Vector3.forward*speed;
	}
	
	// Update is called once per frame
	private void Update () {
		if (CoCGameState.gameState == CoCGameState.GameState.gPause) {
			return;
		}
		
		// deletes missile after lifespan has ellapsed
		lifeSpan += Time.deltaTime;
		if (lifeSpan >= maxLifeSpan) {
			die ();
			return;
		}
		
		// if missile's target is player notify player countdown starts
		if ((playerNotified == false) && (target != null) && target.name == "Player") {
			distanceToTarget = Vector3.Distance(transform.position, target.transform.position);
			if ((distanceToTarget <= notifyDistance) && (target.GetComponent<MissileIncoming>() != null)) {
				target.GetComponent<MissileIncoming>().missileLocked();
				playerNotified = true;
			}
		}
		
		// missile stays straight (not guiding) unless it is outside the parents heat seek range
		if (distanceToParent < heatSeekDelayDistance && parent != null) {
			// distanceToParent starts at 0 and is updated only here, so once it reaches
			// heatSeekDelayDistance it is never measured again and steering stays on.
			distanceToParent = Vector3.Distance(transform.position, parent.transform.position);
		} else {
			turnTowardsTarget();
		}
		moveForward();
	}
	
	public void setTarget(GameObject Target) {
		target = Target;
	}
	
	public void setParent(GameObject Parent) {
		parent = Parent;
	}
	
	private void moveForward() {
		velocity = Vector3.forward*speed;
		// Translate works in local space, so forward is the missile's own facing.
		myTransform.Translate(velocity * Time.deltaTime);
	}
	
	private void turnTowardsTarget() {
		if (target != null) {
			Vector3 towards = target.transform.position -myTransform.position;
			towards.Normalize();
			// RotateTowards takes radians, so turnRate is degrees per second; 20 at 0.02 s per
			// frame allows 0.4 degrees.
			float rate=Mathf.Deg2Rad*turnRate*Time.deltaTime;
			myTransform.forward=Vector3.RotateTowards(transform.forward,towards,rate,0f);			
		}
	}
	
	private void die() {
		if (explosionEffect != null) {
			Instantiate(explosionEffect, myTransform.position, Quaternion.identity);
		}
	    Destroy(gameObject);
	}
	
	// Ignores missiles, explosions and the ignore tag
	private void OnTriggerEnter(Collider other) {
		if ((other.tag != ignoreTag) && (other.tag != "IgnoreMissile") && (other.tag != "Missile") && (other.tag != "Explosion")) {
			
			HealthBehaviour victim = other.GetComponent<HealthBehaviour>();
			// Any other hit ends the missile, even one with no HealthBehaviour.
			if (victim == null) {
				victim = other.GetComponentInChildren<HealthBehaviour>();
			}
			
			if (victim != null) {
				victim.decHealth(damage);
			}
			if ((victim != null) && (other.name == "Player")) {
				iPhoneUtils.Vibrate();
			}
			die();
		}
	}
}
