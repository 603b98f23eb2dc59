/*
 * Declares four named values for AI state: patrol, chase, evade, avoidCollision.
 */
using UnityEngine;

public enum AIState{
	patrol,
	chase,
	evade,
	avoidCollision
}
