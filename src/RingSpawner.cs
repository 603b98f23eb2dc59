/*
 * Base for ring spawners: rings call RingHit, which subclasses override.
 */
using UnityEngine;

public class RingSpawner : MonoBehaviour {

	public virtual void RingHit() {

	}

}
