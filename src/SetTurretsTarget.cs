/*
 * Gives each TurretAI on this object or its children the Target object in Awake, when Target is
 * set.
 */
using UnityEngine;

public class SetTurretsTarget : MonoBehaviour {
	public GameObject Target;
	// Use this for initialization
	void Awake () {
		
		if(Target != null)
		{
			TurretAI[] turrets = gameObject.GetComponentsInChildren<TurretAI>();

			foreach(TurretAI turret in turrets)
			{
				turret.target = Target;
			}
		}
		
	}
}
