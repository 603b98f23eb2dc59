using UnityEngine;

public class EnduranceObjective : MonoBehaviour {

    public bool isAirTarget;
    EnduranceSpawner enduranceSpawner;
    public int objectiveScore = 50;
	// Use this for initialization
	void Awake () {
        enduranceSpawner = GameObject.FindGameObjectWithTag("GameState").GetComponent<EnduranceSpawner>();
	}

    void OnDestroy()
    {
        // Reports a kill whenever this object is destroyed, scene unloads included.
        enduranceSpawner.EnemyDestroyed(objectiveScore, isAirTarget);
    }
}
