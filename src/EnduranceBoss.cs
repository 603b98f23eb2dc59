using UnityEngine;

public class EnduranceBoss : MonoBehaviour {

    EnduranceSpawner enduranceSpawner;
    public int bossScore = 500;
	// Use this for initialization
	void Awake () {
        enduranceSpawner = GameObject.FindGameObjectWithTag("GameState").GetComponent<EnduranceSpawner>();
	}

    void OnDestroy()
    {
        // A destruction in play reports the kill and adds score; a scene unload does not.
        if (CoCGameState.gameState == CoCGameState.GameState.gPlay)
            enduranceSpawner.BossDestroyed(bossScore);
    }
}
