// Shared by the tests: a fresh scene for each test, run through the host as a player would.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
	protected Play()
	{
		Debug.Echo = false;
		Host.Build();
		Random.seed = 1;
	}

	protected static bool Logged(string part)
	{
		return Debug.Lines.Any(l => l.Contains(part));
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
