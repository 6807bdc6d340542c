/*
 * A touch handler that only returns false; Start and Update are empty.
 */
using UnityEngine;

public class TouchBallons : InputBase {
	public ParticleSystem Ballons;
	public override bool OnTouchDown (Vector2 point)
	{
		return false;
	}
    void Start () 
	{}
	void Update () 
	{
	}
}
