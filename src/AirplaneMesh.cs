/*
 * Declares six named values, each identifying one airplane mesh choice.
 */
using UnityEngine;

public enum AirplaneMesh	{
	F15,
	F22,
	F35,
	J20,
	PAK,
	SU47
}
