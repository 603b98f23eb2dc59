using UnityEngine;

/// <summary>
/// Holds the waypoints of an enemy path.
/// </summary>
public class Path : MonoBehaviour {
	/// <summary>
	/// The array starts with 22 empty slots.
	/// </summary>
	public Transform[] Postions = new Transform[22]; // Create a set of 22 points.
}
