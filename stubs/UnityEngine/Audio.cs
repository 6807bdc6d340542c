// Stand-in for Unity's AudioClip and AudioSource: clips play for their length in game time; a muted source plays unheard.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		bool playing, paused, muted;
		float clock;

		public bool isPlaying { get { return playing && !paused; } }

		public bool mute
		{
			set
			{
				if (value != muted && playing)
					Debug.Log((value ? "mutes " : "unmutes ") + clip.name + " on " + name);
				muted = value;
			}
		}

		public void Play()
		{
			if (clip == null)
				return;
			playing = true;
			paused = false;
			clock = 0;
			Debug.Log("plays " + clip.name + " on " + name + (muted ? " (muted)" : ""));
		}

		public void Pause() { paused = true; }
		public void UnPause() { paused = false; }
		public void Stop() { playing = paused = false; }

		/// <summary>
		/// Only logs the clip, whereas Unity creates a temporary object with an AudioSource that
		/// plays it at the position.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			if (clip != null)
				Debug.Log("plays " + clip.name);
		}

		internal void Tick(float dt)
		{
			if (!isPlaying || clip != null && (clock += dt) < clip.length)
				return;
			if (loop && clip != null)
				clock = clip.length > 0 ? clock % clip.length : 0;
			else
				playing = false;
		}
	}
}
