using UnityEngine;

/// <summary>
/// Reports an objective destroyed only when its health, on this object or a child, reached zero at
/// destruction.
/// </summary>
public class Objective : MonoBehaviour {
	//needed for second level with windmills.. otherwise this guys checked with hp when localDestructionSwitch is always false.
	private HealthBehaviour hp;
	
	private void Awake() {
		hp=GetComponent<HealthBehaviour>();
		if(hp==null) {
			hp=GetComponentInChildren<HealthBehaviour>();
		}
		if(hp==null) {
			Debug.Log("Error - Could not find HealthBehaviour");
		}
	}
	
	/// <summary>
	/// Destruction without zero health, such as a scene unload, is not counted.
	/// </summary>
	private void OnDestroy() {
		if(hp!=null && hp.health<=0) {
			CoCGameState.objectiveDestroyed();
		}
	}
}
