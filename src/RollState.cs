/*
 * Declares four named values for roll: left, right, levelOut, none.
 */
using UnityEngine;

public enum RollState	{
	left,
	right,
	levelOut,
	none
}
