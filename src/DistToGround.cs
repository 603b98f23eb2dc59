/*
 * Declares three levels, low, medium and high, for ground distance.
 */
using UnityEngine;

public enum DistToGround	{
	low,
	medium,
	high
}
