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
        // Reports a kill when this object is destroyed in play; a scene unload after the game ends
        // or from the pause menu reports nothing.
        if (CoCGameState.gameState == CoCGameState.GameState.gPlay)
            enduranceSpawner.EnemyDestroyed(objectiveScore, isAirTarget);
    }
}
