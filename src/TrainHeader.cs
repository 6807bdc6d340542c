using UnityEngine;

public class TrainHeader : InputBase {

	private void SetAnimating()
	{
		Train.Instance.Animating = false;
	}

	public override bool OnTouchDown(Vector2 point)
	{
		Train.Instance.TrainSounsDuDu();
		// Returns false, so the touch is not marked as handled.
		return false; // we only need special behaviour for TrainHeader
	}
}
