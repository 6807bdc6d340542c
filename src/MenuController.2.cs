using UnityEngine;

public delegate void Callback();

/// <summary>
/// Which property a menu transition animates.
/// </summary>
public enum TRANSITION_TYPE
{
	POSITION,
	ROTATION,
	COLOR,
	SCALE
}
