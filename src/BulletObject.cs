/*
 * Moves a projectile forward every frame, optionally homing on a target at turnRate, and destroys
 * it after lifeSpan seconds or on its first qualifying trigger hit, applying damage to any
 * HealthBehaviour it strikes.
 */
using UnityEngine;

public class BulletObject : MonoBehaviour
{
	public Transform target;
	public float turnRate = 5f;
	public float lifeSpan = 2f;
	public int speed;
	public int damage;
	[HideInInspector]
	public string ignoreTag;
	
	private Transform myTransform;
	
	void Awake()
	{
		// Converted to radians once here because RotateTowards takes radians; LateUpdate relies on
		// this.
		turnRate *= Mathf.Deg2Rad;
		myTransform = GetComponent<Transform>();
		Invoke("die", lifeSpan);
	}
	
	void LateUpdate()
	{
		myTransform.Translate(Vector3.forward * speed * Time.deltaTime);
		if(target != null)
		{
			//turn towards target
			Vector3 newDir = target.position - myTransform.position;
			newDir.Normalize();
			float singleStep = turnRate * Time.deltaTime;
			myTransform.forward = Vector3.RotateTowards(myTransform.forward, newDir, singleStep, 0f);
		}
	}
	
	/// <summary>
	/// A null argument leaves any earlier target in place.
	/// </summary>
	public void setTarget(GameObject Target)
	{
		if(Target != null)
			target = Target.transform;
	}
	
	void OnTriggerEnter(Collider other)
	{
		// The shooter's own tag, IgnoreMissile objects and explosions are passed through; anything
		// else stops the bullet, even when there is nothing to damage.
		if(other.tag != ignoreTag && other.tag != "IgnoreMissile" && other.tag != "Explosion")
		{
			HealthBehaviour hp = other.GetComponent<HealthBehaviour>();
			if(hp == null)
				hp = other.GetComponentInChildren<HealthBehaviour>();
			if(hp != null)
				hp.decHealth(damage);
			if(other.gameObject.name == "Player")
				MoveAirplane.PlayBulletHit();
			die();
		}
	}
	
	void die()
	{
		Destroy(gameObject);
	}
}
