using UnityEngine;
using DG.Tweening;

/// <summary>
/// Balloon body with a custom centre of mass; hitting a "Finish" object pops it, and any other hit
/// springs it back upright after a delay.
/// </summary>
public class BalloonCenter : MonoBehaviour {

	public Transform Center;

	void Awake () {
		// centerOfMass is in local space, so it takes Center's place within the balloon.
		this.rigidbody2D.centerOfMass = Center.localPosition;
	}

    void OnCollisionEnter2D(Collision2D hit)
    {
        if (hit.gameObject.tag.Equals("Finish"))
		{
            GameLogic.Instance.PopBalloon(this.transform, true);
		}
		else
			this.rigidbody2D.transform.DORotate(Vector3.zero, 3, RotateMode.Fast).SetEase(Ease.OutElastic).SetDelay(2);
	}
}
