// Stand-in for Unity's Component, Behaviour and MonoBehaviour.
using System.Collections;

namespace UnityEngine
{
	#region Component
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, on, started;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }

		public override string name
		{
			get { return go.name; }
			set { go.name = value; }
		}

		public string tag { get { return go.tag; } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }

		internal virtual void Added() { }
	}
	#endregion

	#region Behaviour
	public class Behaviour : Component
	{
		internal bool en = true;

		public bool enabled
		{
			get { return en; }
			set
			{
				if (en == value)
					return;
				en = value;
				Engine.Wake(new Component[] { this });
			}
		}
	}
	#endregion

	#region MonoBehaviour
	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!go.activeInHierarchy)
			{
				// Unity reports this as an error; here it is logged as a warning.
				Debug.LogWarning("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine r = new Coroutine { owner = this, routine = routine };
			Engine.routines.Add(r);
			Engine.Step(r);
			return r;
		}
	}
	#endregion
}
