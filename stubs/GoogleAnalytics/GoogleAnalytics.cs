// Stand-in for the Google Analytics plug-in: events and screens become log lines.
using UnityEngine;

public class GoogleAnalytics
{
	public static readonly GoogleAnalytics Instance = new GoogleAnalytics();

	public void LogEvent(string category, string action, string label, long value)
	{
		Debug.Log("analytics: event " + category + " " + action);
	}

	public void LogScreen(string name)
	{
		Debug.Log("analytics: screen " + name);
	}
}
