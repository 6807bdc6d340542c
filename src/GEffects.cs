using UnityEngine;

/// <summary>
/// Fades and moves built on GTransitions.
/// </summary>
public static class GEffects
{
	#region Fade
	public static void Fade(GameObject obj, float time, float from, float to, float delay = 0, Callback start = null, Callback complete = null)
	{
		GTransitions.Add(obj, TRANSITION_TYPE.COLOR, time, delay, new Vector3(from, 0, 0), new Vector3(to, 0, 0), false, start, complete);
	}

	/// <summary>
	/// Fades from the alpha the object has when the fade starts.
	/// </summary>
	public static void FadeOut(GameObject obj, float time, float delay = 0, Callback start = null, Callback complete = null)
	{
		GTransitions.Add(obj, TRANSITION_TYPE.COLOR, time, delay, Vector3.zero, Vector3.zero, true, start, complete);
	}

	/// <summary>
	/// Activates the object and fades it in; with children, every SpriteRenderer below it too.
	/// </summary>
	public static void ShowItem(GameObject obj, float time, Callback complete = null, bool children = false)
	{
		obj.SetActive(true);
		if (children)
		{
			foreach (SpriteRenderer sr in obj.GetComponentsInChildren<SpriteRenderer>())
			{
				if (sr.gameObject != obj)
					Fade(sr.gameObject, time, 0f, 1f);
			}
		}
		Fade(obj, time, 0f, 1f, 0f, null, complete);
	}
	#endregion

	#region Move
	/// <summary>
	/// Moves from where the object is when the move starts; z is kept.
	/// </summary>
	public static void MoveTo(GameObject obj, float time, float x, float y, float delay = 0, Callback start = null, Callback complete = null)
	{
		GTransitions.Add(obj, TRANSITION_TYPE.POSITION, time, delay, Vector3.zero, new Vector3(x, y, 0), true, start, complete);
	}
	#endregion

	public static void PauseTransition(GameObject obj, bool pause)
	{
		GTransitions.Pause(obj, pause);
	}
}
