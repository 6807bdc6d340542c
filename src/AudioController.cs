/*
 * Keeps two lists of audio sources: music, which the switch mutes, and streams, which always play
 * unmuted. Init reads the switch from PlayerPrefs and empties both lists, so it comes first.
 * Playing a source adds it to its list once, and SetMusic or the pause calls then act on every
 * listed source. Release stops and forgets them all. One-shot sounds go through PlayClipAtPoint
 * and join neither list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's audio. Music always plays, muted while the music switch (PlayerPrefs "Music") is off;
/// streams are never muted.
/// </summary>
public static class AudioController
{
	#region Fields
	private static bool musicOn = true;
	private static List<AudioSource> musics = new List<AudioSource>();
	private static List<AudioSource> streams = new List<AudioSource>();

	public static bool IsMusicOn { get { return musicOn; } }
	#endregion

	#region Init/Release
	public static void Init()
	{
		// A missing key defaults to 1, so music is on at first start.
		musicOn = PlayerPrefs.GetInt("Music", 1) == 1;
		musics.Clear();
		streams.Clear();
	}

	public static void Release()
	{
		foreach (AudioSource source in musics)
		{
			if (source != null)
				source.Stop();
		}
		foreach (AudioSource source in streams)
		{
			if (source != null)
				source.Stop();
		}
		musics.Clear();
		streams.Clear();
	}
	#endregion

	#region Play
	public static void PlayMusic(AudioSource source, AudioClip clip, bool loop)
	{
		source.clip = clip;
		source.loop = loop;
		if (!musics.Contains(source))
			musics.Add(source);
		// Mute is set on each play, so music started while the switch is off stays silent until
		// SetMusic(true).
		source.mute = !musicOn;
		source.Play();
	}

	public static void PlayStream(AudioSource source, AudioClip clip, bool loop)
	{
		source.clip = clip;
		source.loop = loop;
		if (!streams.Contains(source))
			streams.Add(source);
		source.mute = false;
		source.Play();
	}

	public static void StopStream(AudioSource source)
	{
		source.Stop();
	}

	public static void PlaySound(AudioClip clip)
	{
		PlaySound(clip, Vector3.zero);
	}

	public static void PlaySound(AudioClip clip, Vector3 position)
	{
		// A null clip plays nothing.
		if (clip != null)
			AudioSource.PlayClipAtPoint(clip, position);
	}
	#endregion

	#region Pause
	public static void PauseMusics(bool pause)
	{
		Pause(musics, pause);
	}

	public static void PauseStreams(bool pause)
	{
		Pause(streams, pause);
	}

	private static void Pause(List<AudioSource> sources, bool pause)
	{
		foreach (AudioSource source in sources)
		{
			if (pause)
				source.Pause();
			else
				source.UnPause();
		}
	}
	#endregion

	#region Music switch
	public static void SetMusic(bool on)
	{
		musicOn = on;
		// The value is stored at once, so the next Init starts with the new setting.
		PlayerPrefs.SetInt("Music", on ? 1 : 0);
		foreach (AudioSource source in musics)
		{
			source.mute = !on;
		}
	}
	#endregion
}
