// The start: builds the game's scene in code and drives its frames, as the Unity player would.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static partial class Host
{
	/// <summary>
	/// One frame at 30 frames per second, about 0.0333 s. Every frame the host runs uses this step.
	/// </summary>
	const float Step = 1f / 30f;

	public static void Build(string prefsFile = null)
	{
		Engine.Reset();
		Scene();
		if (prefsFile != null)
		{
			PlayerPrefs.Load(prefsFile);
		}
	}

	public static void Wait(float seconds)
	{
		// Rounds the wait to whole frames. For example, 1 s runs 30 frames, 0.05 s runs 2 frames
		// and 0.01 s runs none.
		for (int i = (int)Math.Round(seconds / Step); i > 0; i--)
		{
			Engine.Frame(Step);
		}
	}

	public static bool Tap(string name)
	{
		GameObject hit = null;
		foreach (GameObject g in Engine.Objects)
		{
			SpriteRenderer r = g.GetComponent<SpriteRenderer>();
			// An object matches either by its own name or by its sprite's name, so "PlayButton"
			// and "Play" both find the play button.
			bool named = g.name == name || (r != null && r.sprite != null && r.sprite.name == name);
			// Only shown objects with a collider count. When several match, the one with the
			// smallest z wins.
			if (named && g.GetComponent<Collider2D>() != null && Shown(g) && (hit == null || g.transform.position.z < hit.transform.position.z))
			{
				hit = g;
			}
		}
		if (hit == null)
		{
			return false;
		}
		// Presses at the centre of the collider's bounds, not at the transform's position.
		Press(hit.GetComponent<Collider2D>().bounds.center);
		return true;
	}

	public static void Tap(float x, float y)
	{
		Press(new Vector3(x, y, 0));
	}

	public static void Back()
	{
		Input.PressKey(KeyCode.Escape);
		Engine.Frame(Step);
	}

	public static string List()
	{
		StringBuilder list = new StringBuilder();
		foreach (GameObject g in Engine.Objects)
		{
			TextMesh mesh = g.GetComponent<TextMesh>();
			UnityEngine.UI.Text ui = g.GetComponent<UnityEngine.UI.Text>();
			// Skips inactive objects and objects with no collider and no text.
			if (!g.activeInHierarchy || (g.GetComponent<Collider2D>() == null && mesh == null && ui == null))
			{
				continue;
			}
			SpriteRenderer r = g.GetComponent<SpriteRenderer>();
			Vector3 p = g.transform.position;
			string text = mesh != null ? mesh.text : ui != null ? ui.text : null;
			// Each line reads name, sprite name or "-", x and y to two decimals, then any quoted
			// text and " (hidden)" when Shown fails. An example is "Score Score -7.59 4.20
			// (hidden)".
			list.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2:0.00} {3:0.00}{4}{5}", g.name,
				r != null && r.sprite != null ? r.sprite.name : "-", p.x, p.y,
				text != null ? " \"" + text + "\"" : "", Shown(g) ? "" : " (hidden)"));
		}
		return list.ToString();
	}

	static bool Shown(GameObject g)
	{
		Collider2D c = g.GetComponent<Collider2D>();
		// Uses the collider's centre when there is one, otherwise the transform, converted to
		// screen pixels through Camera.main.
		Vector3 s = Camera.main.WorldToScreenPoint(c != null ? c.bounds.center : g.transform.position);
		// A collider must be enabled and wider than zero. The point must lie inside the screen,
		// edges included.
		return g.activeInHierarchy && (c == null || (c.enabled && c.bounds.size.x > 0))
			&& s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height;
	}

	static void Press(Vector3 world)
	{
		Input.mousePosition = Camera.main.WorldToScreenPoint(world);
		Input.SetMouseButton(true);
		// The button is held for exactly one frame, and finally releases it even if that frame
		// throws.
		try
		{
			Engine.Frame(Step);
		}
		finally
		{
			Input.SetMouseButton(false);
		}
		// This second frame runs with the button up, so scripts see the release as well.
		Engine.Frame(Step);
	}
}
