/*
 * A touch plays the star particles and fires the score Animator's Touch trigger, then defers to
 * the base handler.
 */
using UnityEngine;
using DG.Tweening;

public class ScooreTouch : InputBase {
	
	public override bool OnTouchDown (Vector2 point)
	{
		GameLogic.Instance.Stars.Play();
		GameLogic.Instance.ScoreAnim.SetTrigger("Touch");
		return base.OnTouchDown (point);
	}
	
}
