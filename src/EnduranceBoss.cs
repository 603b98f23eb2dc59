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
        // Any destruction, including a scene unload, reports the kill and adds score.
        enduranceSpawner.BossDestroyed(bossScore);
    }
}
