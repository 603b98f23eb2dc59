/*
 * Declares two named values, front and rear, for camera view.
 */
using UnityEngine;

public enum CamView	{
	front,
	rear
}
