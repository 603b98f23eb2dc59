/*
 * Declares two named values separating airplane enemies from boat enemies.
 */
using UnityEngine;

public enum EnemyType{
	airplane,
	boat
}
