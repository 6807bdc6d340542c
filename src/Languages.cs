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
		CurrentLanguage = (GameLogic.Language)Enum.Parse(typeof(GameLogic.Language), PlayerPrefs.GetString("Language", "English"));
	}

	/// <summary>
	/// Language icons are named after GameLogic.Language values.
	/// </summary>
	public void SetLanguageByName(string name)
	{
		CurrentLanguage = (GameLogic.Language)Enum.Parse(typeof(GameLogic.Language), name);
		PlayerPrefs.SetString("Language", CurrentLanguage.ToString());
		print("Language = " + CurrentLanguage);
	}
}
