using System;
using UnityEngine;

/// <summary>
/// The language sounds load in, kept in PlayerPrefs "Language" by enum name.
/// </summary>
public class Languages : MonoBehaviour
{
	public static Languages Instance;
	public GameLogic.Language CurrentLanguage = GameLogic.Language.English;

	#region Awake
	void Awake()
	{
		Instance = this;
	}
	#endregion

	public void Init()
	{
		CurrentLanguage = Parse(PlayerPrefs.GetString("Language", ""), GameLogic.Language.English);
	}

	/// <summary>
	/// Language icons are named after GameLogic.Language values; an unknown name changes nothing.
	/// </summary>
	public void SetLanguageByName(string name)
	{
		CurrentLanguage = Parse(name, CurrentLanguage);
		PlayerPrefs.SetString("Language", CurrentLanguage.ToString());
		print("Language = " + CurrentLanguage);
	}

	private GameLogic.Language Parse(string name, GameLogic.Language fallback)
	{
		if (Enum.IsDefined(typeof(GameLogic.Language), name))
			return (GameLogic.Language)Enum.Parse(typeof(GameLogic.Language), name);
		return fallback;
	}
}
