// Stand-in for the ads and billing plug-ins' native callbacks: a hidden runner that answers on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class Later : MonoBehaviour
{
	List<(float at, Action answer)> queue = new List<(float at, Action answer)>();

	internal static bool Make(ref Later runner, string name)
	{
		if (runner != null)
		{
			return false;
		}
		runner = new GameObject(name).AddComponent<Later>();
		return true;
	}

	internal void Add(Action answer)
	{
		queue.Add((Time.time, answer));
	}

	void Update()
	{
		float now = Time.time;
		var due = queue.FindAll(q => q.at < now);
		queue.RemoveAll(q => q.at < now);
		foreach (var q in due)
		{
			q.answer();
		}
	}
}
