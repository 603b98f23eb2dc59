using UnityEngine;

/// <summary>
/// Spawns enemies one at a time every spawnInterval seconds, keeping at most maxEnemies alive and
/// never more than totalEnemies still owed.
/// </summary>
public class EnemySpawner : MonoBehaviour {

	public GameObject[] prefabs;
	public Transform[] spawners;
	public EnemyType enemyType;
	public int maxEnemies = 4;
	public int totalEnemies = 20;
	
	public GameObject primaryTarget;
	public GameObject secondaryTarget;
	public int secondaryTargetPercentChance = 50;
	
	public Transform guardPoint;
	
	private float spawnInterval = 5.0f;
	/// <summary>
	/// Starts equal to spawnInterval so the first enemy appears on the first unpaused frame.
	/// </summary>
	private float curSpawnTime = 5.0f;
	private int currEnemies = 0;
	private int enemiesKilled = 0;
	
	private bool isShuttingDown = false;
	
	/// <summary>
	/// Static, so it is shared by every spawner in the scene; destroying any one spawner stops all
	/// of them.
	/// </summary>
	public static bool spawnEnemies = true;
	
	// Use this for initialization
	private void Start() {
		// Destroy only takes effect at the end of the frame, so Start carries on through the
		// remaining checks after a failed one.
		if(prefabs.Length <= 0) {
		
			Debug.Log("Error - No Enemy to Spawn---------------------------");
			
			Destroy(gameObject);
			
		}
		
		if(spawners.Length <= 0) {
		
			Debug.Log("Error - No Spawn Locations---------------------------");
			
			Destroy(gameObject);
			
		}
		
		if(primaryTarget == null) {
		
			Debug.Log("Error - No Primary Target---------------------------");
			
			Destroy(gameObject);
			
		}
		if(secondaryTarget == null) {
		
			Debug.Log("Warning - No Secondary Target---------------------------");
			
		}
		
		if(guardPoint == null && enemyType == EnemyType.airplane) {
		
			Debug.Log("Warning - No Guard Point---------------------------");
			
		}
		
		// Runs before spawning starts so that maxEnemies is already scaled when the first enemy is
		// created.
		DifficultySettings();
		spawnEnemies = true;
	}//
	
	private void DifficultySettings() {
		// Easy halves the cap and floors it at 1, so a cap of 1 stays 1 and 5 becomes 2; hard
		// doubles it; medium leaves it unchanged.
		float tempEnemies = maxEnemies;
		
		switch(CoCGameState.difficulty) {
			
			case CoCGameState.Difficulty.easy:
			
				maxEnemies = (int)(tempEnemies * 0.5f);
			
				if(maxEnemies < 1) {
					
					maxEnemies = 1;
				
				}//end is equal to 0
			
				break;
			
			case CoCGameState.Difficulty.medium:
				
				
				break;
			
			case CoCGameState.Difficulty.hard:
				
				maxEnemies = (int)(tempEnemies * 2.0f);
			
				break;
		
		}//end switch
		
	}//
	
	// Update is called once per frame
	private void Update() {
		
		// While paused the timer does not advance, so a pause never produces a burst of spawns on
		// resume.
		if(CoCGameState.gameState == CoCGameState.GameState.gPause || spawnEnemies == false) {
			
			return;
			
		}
		
		curSpawnTime += Time.deltaTime;
		
		//Checks to see if it is time to create an enemy
		if(currEnemies < totalEnemies && currEnemies < maxEnemies && curSpawnTime >= spawnInterval) {
			
			createEnemy();
			
			// The timer is reset only when a spawn is attempted, so a full wave simply holds it at
			// or above the interval until a slot opens.
			curSpawnTime = 0.0f;//reset timmer
			
			
			
			
		}//end it is time to create an enemy
	}//
	
	
	private void createEnemy() {
		//Gets an enemy prefab based on type
		GameObject prefab = getEnemy();
		
		//if a prefab was found
		if(prefab != null) {
			
			//Gets a spawn location and spawns the prefab
			GameObject go = Instantiate(prefab, getSpawnLocation(), Quaternion.identity) as GameObject;
			
			if(go != null) {
				GameObject target = getTarget();
				
				if(target !=null) {
					
					//Sets the target the enemy will attack
					if(enemyType == EnemyType.airplane && go.GetComponent<AirUnitAI>() != null) {
						
						go.GetComponent<AirUnitAI>().player = target;
						
						//Sets the point at which the enemy will guard at if there is one
						if(guardPoint != null) {
						
							go.GetComponent<AirUnitAI>().guardPoint = guardPoint;
						
						
						}//end guard point not null
						
					}//end enemy type is plane
					
					else if(enemyType == EnemyType.boat && go.GetComponent<BoatAI>() != null) {
						
						go.GetComponent<BoatAI>().target = target;
						
						
					}//end enemy type is boat
					
					// Counted only when a target was found, because without a target the new
					// object is destroyed again.
					currEnemies++;//increment number of enemies createds
					
				}//end target not null
				else {
					
					// A null secondary target lands here about half the time at the default
					// chance, so the enemy is lost and the timer still resets.
					Destroy(go);
					
					Debug.Log("Error - Could Not Create Enemy");
					
					
				}//end target is null
				
				
				
				
			}
			
		}
		
		
		
		
	}//
	
	
	private GameObject getEnemy() {
		
		GameObject enemy = null;
		
		// The int overload of Random.Range excludes the upper bound, so the index is always within
		// the array.
		int ranNum = Random.Range(0, prefabs.Length);
		
		if(ranNum >= 0 && ranNum < prefabs.Length) {
			
			if(prefabs[ranNum] != null) {
				
				enemy = prefabs[ranNum];
				
				
			}//end prefab not null
			
			
			
		}//end statement to prevent error
		else {
			
			Debug.Log("Random Range Error");
			
			ranNum = 0;
			
			if(prefabs[ranNum] != null) {
				
				enemy = prefabs[ranNum];
				
				
			}//end prefab not null
			
			
		}//end else
		
		
		return enemy;
		
	}//
	
	private Vector3 getSpawnLocation() {
		
		Vector3 location = transform.position;
		
		int ranNum = Random.Range(0, spawners.Length);
		
		if(ranNum >= 0 && ranNum < spawners.Length) {
			
			if(spawners[ranNum] != null) {
				
				location = spawners[ranNum].position;
				
				
			}//end spawn not null
			
			
		}//end statement to prevent error
		else {
			
			Debug.Log("Random Range Error");
			
			ranNum = 0;
			
			if(spawners[ranNum] != null) {
				
				location = spawners[ranNum].position;
				
				
			}//end spawn not null
			
			
		}//end else
		
		
		return location;
		
	}//
	
	private GameObject getTarget() {
		
		GameObject target = null;
		
		// Values run from 0 to 99; the primary target is chosen only above the chance, so 50 gives
		// the secondary 51 values out of 100.
		int ranNum = Random.Range(0, 100);
		
		if(ranNum > secondaryTargetPercentChance) {
			
			target = primaryTarget;
			
		}//end set primary target
		else {
			
			target = secondaryTarget;
			
			
		}//end set secondary target
		
		
		
		return target;
		
		
	}//


	/// <summary>
	/// A kill frees a slot and also lowers the remaining total, so the wave ends after the original
	/// totalEnemies kills.
	/// </summary>
	public void enemyDestroyed() {
	
		currEnemies --;
		enemiesKilled ++;
		totalEnemies --;
	
	}//
	
	/// <summary>
	/// Frees a slot without lowering the total, so the lost enemy is spawned again later.
	/// </summary>
	public void forceRespawn() {
	
		currEnemies--;
	
	}//
	
	public void ResetEnemyCount()
	{
		currEnemies = 0;
	}
	
	private void OnDestroy() {
		
		spawnEnemies = false;
		
	}//
	
}//end class 
