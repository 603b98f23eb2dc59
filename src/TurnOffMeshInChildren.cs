/*
 * Hides this object and its children by disabling the MeshRenderers found in Awake.
 */
using UnityEngine;

public class TurnOffMeshInChildren : MonoBehaviour {
	
	void Awake(){
		
		MeshRenderer[] renderers = gameObject.GetComponentsInChildren<MeshRenderer>();
		
		foreach(MeshRenderer renderer in renderers){
			renderer.enabled = false;
		}
	}
}
