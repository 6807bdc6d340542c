// The console: builds the game's scene, then runs the player's commands read from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Host.Build("player.prefs");
		string line;
		// Stops at the end of input, on "quit", or once the game has quit.
		while (!Application.HasQuit && (line = Console.ReadLine()) != null)
		{
			// Safe reports any exception and returns true, so only "quit" ends the loop.
			if (!Safe(() => Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries))))
			{
				break;
			}
		}
		if (!Application.HasQuit)
		{
			Application.Quit();
		}
	}

	static bool Run(string[] w)
	{
		float x, y;
		// The key is the first word plus the word count. For example, "tap 1.5 -2" becomes "tap 3"
		// and "tap Play" becomes "tap 2". A wrong count or a number that fails to parse falls
		// through to usage.
		string command = w.Length == 0 ? "" : w[0] + " " + w.Length;
		if (command == "quit 1")
		{
			return false;
		}
		else if (command == "wait 2" && Number(w[1], out x))
		{
			// "wait 2" runs 60 single-frame waits, each inside Safe, so one failing frame is
			// reported and the wait continues.
			for (int i = (int)Math.Round(x * 30); i > 0 && !Application.HasQuit; i--)
			{
				Safe(() => Host.Wait(1f / 30));
			}
		}
		else if (command == "tap 3" && Number(w[1], out x) && Number(w[2], out y))
		{
			Host.Tap(x, y);
		}
		else if (command == "tap 2")
		{
			if (!Host.Tap(w[1]))
			{
				Console.WriteLine("no " + w[1] + " on screen");
			}
		}
		else if (command == "back 1")
		{
			Host.Back();
		}
		else if (command == "list 1")
		{
			Console.Write(Host.List());
		}
		else if (command != "")
		{
			Console.WriteLine("usage: wait S | tap NAME | tap X Y | back | list | quit");
		}
		return true;
	}

	static bool Safe(Func<bool> run)
	{
		try
		{
			return run();
		}
		catch (Exception e)
		{
			// Appends the first stack-trace line that contains " in ", or nothing if no line does.
			Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message + e.StackTrace.Split('\n').FirstOrDefault(l => l.Contains(" in ")));
			return true;
		}
	}

	static void Safe(Action run)
	{
		Safe(() =>
		{
			run();
			return true;
		});
	}

	static bool Number(string s, out float value)
	{
		// Uses the invariant culture, so "0.5" parses the same way whatever the system locale is.
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}
}
