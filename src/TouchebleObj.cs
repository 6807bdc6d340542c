/*
 * A touch tweens the object left by a random whole amount from 0 to 4 over half a second. Speed is
 * read by the menu's cloud loop.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class TouchebleObj : InputBase 
{
	public float Speed = 0;
	private bool count = true;
	private float dx = 4;

	public override bool OnTouchDown (Vector2 point)
	{
		Vector3 pos = transform.position;
		dx = UnityEngine.Random.Range(0, 5);
		transform.DOMove(new Vector3(pos.x-dx, pos.y, pos.z), 0.5f);
		return true;
	}
}
