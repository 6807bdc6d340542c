/*
 * Keeps a list of pending transitions, each changing one object's position or alpha over a time
 * after a delay. Add replaces any transition with the same object and type, so a later MoveTo on
 * an object cancels its earlier one. Update adds the frame time, takes the start value on the
 * first active frame if asked, applies a linear step, and drops finished transitions before
 * calling their complete callback. Release swaps in a new list, and Update checks for that after
 * each callback.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the timed transitions GEffects starts. GameManager.Update advances them once a frame.
/// </summary>
public static class GTransitions
{
	#region Transition
	internal class Transition
	{
		public GameObject obj;
		public TRANSITION_TYPE type;
		public float time;
		public float delay;
		public float elapsed;
		public Vector3 from;
		public Vector3 to;
		public bool fromCurrent;
		public bool started;
		public bool paused;
		public Callback start;
		public Callback complete;
	}

	private static List<Transition> transitions = new List<Transition>();
	#endregion

	#region Init/Release
	public static void Init()
	{
		Release();
	}

	/// <summary>
	/// A new list, so an Update running over the old one stops there.
	/// </summary>
	public static void Release()
	{
		transitions = new List<Transition>();
	}
	#endregion

	#region Add/Pause
	internal static void Add(GameObject obj, TRANSITION_TYPE type, float time, float delay, Vector3 from, Vector3 to, bool fromCurrent, Callback start, Callback complete)
	{
		Transition t = new Transition();
		t.obj = obj;
		t.type = type;
		t.time = time;
		t.delay = delay;
		t.from = from;
		t.to = to;
		t.fromCurrent = fromCurrent;
		t.start = start;
		t.complete = complete;
		// At most one transition per object and type stays in the list.
		transitions.RemoveAll(old => old.obj == obj && old.type == type);
		transitions.Add(t);
	}

	internal static void Pause(GameObject obj, bool pause)
	{
		foreach (Transition t in transitions)
		{
			if (t.obj == obj)
				t.paused = pause;
		}
	}
	#endregion

	#region Update
	public static void Update()
	{
		List<Transition> list = transitions;
		// Walks a copy, so callbacks that add transitions cannot disturb the loop. Transitions
		// added here start on the next Update.
		foreach (Transition t in list.ToArray())
		{
			if (transitions != list)
				return;
			if (t.obj == null)
			{
				list.Remove(t);
				continue;
			}
			if (t.paused)
				continue;

			// Elapsed counts the delay too. With delay 0.2 and time 0.5, k is 0 at 0.2, 0.5 at
			// 0.45 and 1 at 0.7.
			t.elapsed += Time.deltaTime;
			if (t.elapsed < t.delay)
				continue;

			if (!t.started)
			{
				t.started = true;
				if (t.fromCurrent)
					t.from = GetValue(t);
				if (t.start != null)
					t.start();
				if (transitions != list)
					return;
				if (t.obj == null)
				{
					list.Remove(t);
					continue;
				}
			}

			// A time of zero or less completes on the first frame after the delay.
			float k = t.time > 0 ? (t.elapsed - t.delay) / t.time : 1f;
			if (k > 1f)
				k = 1f;
			SetValue(t, Vector3.Lerp(t.from, t.to, k));

			if (k >= 1f)
			{
				// Removed before complete runs, so a transition that complete adds is not removed
				// here.
				list.Remove(t);
				if (t.complete != null)
					t.complete();
			}
		}
	}
	#endregion

	#region Values
	/// <summary>
	/// POSITION is x, y in world space with z kept; COLOR is the SpriteRenderer's alpha in x.
	/// </summary>
	private static Vector3 GetValue(Transition t)
	{
		if (t.type == TRANSITION_TYPE.POSITION)
			return t.obj.transform.position;
		SpriteRenderer sr = t.obj.GetComponent<SpriteRenderer>();
		// An object with no renderer reads as alpha 1, and SetValue then changes nothing.
		return new Vector3(sr != null ? sr.color.a : 1f, 0, 0);
	}

	private static void SetValue(Transition t, Vector3 value)
	{
		if (t.type == TRANSITION_TYPE.POSITION)
		{
			value.z = t.obj.transform.position.z;
			t.obj.transform.position = value;
			return;
		}
		SpriteRenderer sr = t.obj.GetComponent<SpriteRenderer>();
		if (sr != null)
		{
			Color c = sr.color;
			c.a = value.x;
			sr.color = c;
		}
	}
	#endregion
}
