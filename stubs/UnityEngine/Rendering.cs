// Stand-in for Unity's renderers, sprites, animators, particles and text.
using System.Collections.Generic;

namespace UnityEngine
{
	#region Renderers
	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale, size = sprite != null ? sprite.bounds.size : Vector3.zero;
				return new Bounds(transform.position, new Vector3(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y), size.z * Mathf.Abs(s.z)));
			}
		}
	}

	public class Sprite : Object
	{
		public Bounds bounds;

		public Sprite(string name, float width, float height)
		{
			this.name = name;
			bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0));
		}
	}
	#endregion

	#region Animation and particles
	public class Animator : Behaviour
	{
		List<string> bools = new List<string>();

		/// <summary>
		/// This is ignored here, unlike Unity, which sets the trigger; only bools are stored, and
		/// nothing animates.
		/// </summary>
		public void SetTrigger(string name) { }
		public bool GetBool(string name) { return bools.Contains(name); }

		public void SetBool(string name, bool value)
		{
			bools.Remove(name);
			if (value)
				bools.Add(name);
		}
	}

	public class ParticleSystem : Component
	{
		bool playing, paused;

		public bool isPlaying { get { return playing && !paused; } }

		public void Play() { playing = true; paused = false; }
		public void Stop() { playing = paused = false; }
		public void Pause() { paused = playing; }

		/// <summary>
		/// Unity adds a ParticleSystemRenderer; this adds a plain Renderer instead.
		/// </summary>
		internal override void Added()
		{
			if (GetComponent<Renderer>() == null)
				gameObject.AddComponent<Renderer>();
		}
	}

	public class ParticleEmitter : Component
	{
	}
	#endregion

	#region Text
	public class TextMesh : Component
	{
		public string text;
	}
	#endregion
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}
}
