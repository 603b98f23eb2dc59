using UnityEngine;

/// <summary>
/// Only a destruction with health at or below zero counts, so unloading a scene with the objective
/// intact reports nothing.
/// </summary>
public class DefenseObjective : MonoBehaviour {

	//A script which prevents you from winning and causes you to lose the game
	//if you let all Defense objectives to be destroyed

	HealthBehaviour hp;
	// Use this for initialization
	void Start () {

		hp = GetComponent<HealthBehaviour>();

		// The health component may sit on a child instead of this object.
		if(hp == null)
		{
			hp = GetComponentInChildren<HealthBehaviour>();
		}

		if(hp == null)
		{
			Debug.Log("Error - Could not find HealthBehaviour");
		}
}

	void OnDestroy () {
		// reports a destroyed defense objective to the game state
		if (hp != null)
		{
			if (hp.health <= 0)
			{
				CoCGameState.defenseDestroyed();
			}
		}
	}
}
