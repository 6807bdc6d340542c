// Shared by the tests: a fresh scene for each test, run through the host as a player would.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base class for every test. The constructor rebuilds the scene through Host and sets the random
/// seed to 1, so each test starts from a rebuilt scene with a fixed seed. The helpers read the
/// debug log, find active objects by name, compare positions in x and y only to within 0.01, and
/// drive the game by waiting and tapping.
/// </summary>
public abstract class Play
{
	protected Play()
	{
		Host.Build();
		Random.seed = 1;
	}

	protected static bool Logged(string part)
	{
		return Debug.Lines.Any(l => l.Contains(part));
	}

	protected static int Count(string part)
	{
		return Debug.Lines.Count(l => l.Contains(part));
	}

	protected static GameObject Find(string name)
	{
		return Engine.Objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
	}

	protected static bool Close(Vector3 a, Vector3 b)
	{
		return Mathf.Abs(a.x - b.x) < 0.01f && Mathf.Abs(a.y - b.y) < 0.01f;
	}

	protected static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Close(expected, actual), expected + " != " + actual);
	}

	protected static void ToMenu()
	{
		Host.Wait(6);
	}

	protected static void ToPlayground()
	{
		ToMenu();
		Assert.True(Host.Tap("Play"));
		Host.Wait(4);
	}

	protected static void TapWhenShown(string name)
	{
		// Retries every 1/30 s up to 600 times, about 20 seconds of game time, before failing.
		for (int i = 0; !Host.Tap(name); i++)
		{
			Assert.True(i < 600, name + " never came on screen");
			Host.Wait(1f / 30);
		}
	}

	protected static void HitRight()
	{
		TapWhenShown(GameLogic.Instance.RandomName);
		Host.Wait(6);
	}
}
