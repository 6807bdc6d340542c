using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Clips loaded from Resources, kept by name.
/// </summary>
public class LanguageAudio : MonoBehaviour
{
	public static LanguageAudio Instance;
	private Dictionary<string, AudioClip> sounds = new Dictionary<string, AudioClip>();

	#region Awake
	void Awake()
	{
		Instance = this;
	}
	#endregion

	public void Init()
	{
		sounds.Clear();
	}

	/// <summary>
	/// Multilanguage clips load from "LANGUAGE/folder/name", others from "folder/name".
	/// </summary>
	public void LoadSoundByName(string name, bool multilanguage, string folder)
	{
		string path = folder + "/" + name;
		if (multilanguage)
			path = Languages.Instance.CurrentLanguage + "/" + path;

		AudioClip clip = Resources.Load<AudioClip>(path);
		if (clip != null)
			sounds[name] = clip;
	}

	public AudioClip GetSoundByName(string name, bool multilanguage = true)
	{
		AudioClip clip;
		sounds.TryGetValue(name, out clip);
		return clip;
	}
}
