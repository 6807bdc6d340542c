/*
 * A touchable object that stays fixed as a trigger until its first touch, then becomes a spinning
 * physics body and falls; Init resets it to init_pos.
 */
using UnityEngine;
using System;

public class Apple : InputBase {

	private bool fallen = false;
	public Vector3 init_pos;

	public void Init()
	{
		fallen = false;
		
		rigidbody2D.isKinematic = true;
		collider2D.isTrigger = true;

		transform.localPosition =init_pos;
		transform.rotation = Quaternion.identity;
	}
	
	public override bool OnTouchDown (Vector2 point)
	{
        if(!fallen)
		{
            fallen = true;
		    collider2D.isTrigger = false;
            rigidbody2D.isKinematic = false;
		    rigidbody2D.angularVelocity = UnityEngine.Random.Range(-100f,100f);
		}

        return false;
	}
}
