using System;
using UnityEngine;

/// <summary>
/// Generalized axis symbols.
/// </summary>
[System.Serializable]
public enum ConstraintAxis
{
	/// <summary>
	/// X axis in 3D space.
	/// </summary>
	X = 0,
	/// <summary>
	/// Y axis in 3D space.
	/// </summary>
	Y = 1,
	/// <summary>
	/// Z axis in 3D space.
	/// </summary>
	Z = 2
}

/// <summary>
/// States of the touch input handling.
/// </summary>
[System.Serializable]
public enum ControlState
{
	/// <summary>
	/// Values are explicit, so saved or serialized states keep their meaning if members are
	/// reordered.
	/// </summary>
	WaitingForFirstTouch = 0,
	WaitingForSecondTouch = 1,
	MovingCharacter = 2,
	WaitingForMovement = 3,
	ZoomingCamera = 4,
	RotatingCamera = 5,
	WaitingForNoFingers = 6
}
