using UnityEngine;

/// <summary>
/// Places its object at a screen edge or the centre, plus the offsets; z is kept.
/// </summary>
public class Alignment : MonoBehaviour
{
	public enum Anchor
	{
		Center,
		Left
	}

	public Anchor anchor;
	public float xOffset;
	public float yOffset;

	public void SetAlignment()
	{
		Vector3 pos = transform.position;
		float x = (GetScreen.left + GetScreen.right) / 2;
		float y = (GetScreen.top + GetScreen.bottom) / 2;

		if (anchor == Anchor.Left)
			x = GetScreen.left;

		pos.x = x + xOffset;
		pos.y = y + yOffset;
		transform.position = pos;
	}
}
