/*
 * Drives a boat straight at a target on the water plane and sets any child turrets to shoot. Start
 * needs a target and applies difficulty to speed, turn rate and health. Update moves and turns
 * only while the target is farther than attackDistance, and OnDestroy reports the boat as
 * destroyed when its health ran out.
 */
using UnityEngine;

public class BoatAI : MonoBehaviour 
{
	public GameObject target;
	public HealthBehaviour hb;
	public float attackDistance = 250f;
	public float turnRate = 20f;
	public float speed = 10f;
	private Transform myTransform;

	void Start () 
	{
		if(target == null)
		{
			Debug.Log("No Target----------------------------------------------");
			// Destroy is deferred to the end of the frame, so the rest of Start still runs on this
			// object.
			Destroy(this.gameObject);
		}
		
		myTransform = GetComponent<Transform>();
		
		// Health is needed by DifficultySettings below, so it is looked up on this object and then
		// its children first.
		if(hb == null)
		{
			hb = GetComponent<HealthBehaviour>();
			if(hb == null)
				hb = GetComponentInChildren<HealthBehaviour>();
		}
		DifficultySettings();
		
		//target any turrets at the same target
		TurretAI[] tai = gameObject.GetComponentsInChildren<TurretAI>();
		foreach(TurretAI ta in tai)
			ta.target = target;
		
		// After all turrets get the boat's target, the first one is pointed at the object named
		// "Player"; the catch runs when the boat has no turrets and index 0 is out of range.
		try{tai[0].target = GameObject.Find("Player");}catch{Debug.LogError("Could not find player");}
	}
	
	void DifficultySettings()
	{
		switch(CoCGameState.difficulty)
		{
			case CoCGameState.Difficulty.easy:
				hb.health = hb.maxHealth = 15;
				speed = 30f;
				turnRate = 20f;
				break;

			case CoCGameState.Difficulty.medium:
				hb.health = hb.maxHealth = 25;
				speed = 50f;
				turnRate = 30f;
				break;

			case CoCGameState.Difficulty.hard:
				hb.health = hb.maxHealth = 40;
				speed = 80f;
				turnRate = 40f;
				break;
		}
	}
	
	/// <summary>
	/// Within attackDistance the boat stops moving and turning, and leaves the fighting to its
	/// turrets.
	/// </summary>
	void Update () 
	{
		//target is beyond attack distance
		if(target != null && Vector3.Distance(myTransform.position, target.transform.position) > attackDistance)
		{
			myTransform.Translate(Vector3.forward * speed * Time.deltaTime);
			turnTowardsTarget();
		}
	}
	
	void turnTowardsTarget()
	{
		Vector3 newDir = target.transform.position;
		// The aim point is moved to the boat's own height, so it turns only around the vertical
		// axis.
		newDir = new Vector3(newDir.x, myTransform.position.y, target.transform.position.z) - myTransform.position;
		newDir.Normalize();
		float singleStep = Mathf.Deg2Rad * turnRate * Time.deltaTime;
		myTransform.forward = Vector3.RotateTowards(myTransform.forward, newDir, singleStep, 0f);
	}
	
	void OnDestroy()
	{
		if(hb.health <= 0)
			CoCGameState.boatDestroyed();
	}
}
