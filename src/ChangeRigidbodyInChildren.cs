/*
 * Copies the gravity, collision detection mode and constraints of this object's Rigidbody onto
 * every Rigidbody in its hierarchy during Awake; the object's own body is included and simply gets
 * its own values back.
 */
using UnityEngine;

[RequireComponent (typeof(Rigidbody))]
public class ChangeRigidbodyInChildren : MonoBehaviour
{
	Rigidbody desiredSettings;
	void Awake()
	{
		desiredSettings = GetComponent<Rigidbody>();
		Rigidbody[] rb = GetComponentsInChildren<Rigidbody>();
		for(int i=0; i<rb.Length; i++)
		{
			rb[i].useGravity = desiredSettings.useGravity;
			rb[i].collisionDetectionMode = desiredSettings.collisionDetectionMode;
			rb[i].constraints = desiredSettings.constraints;	
		}
	}
}
