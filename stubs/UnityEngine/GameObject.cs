// Stand-in for Unity's GameObject.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool self = true;
		/// <summary>
		/// Any tag string is accepted here; Unity throws on a tag not defined.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			Engine.Register(this);
			Engine.Attach(this, new Transform());
		}

		public Transform transform { get { return (Transform)comps[0]; } }

		public bool activeInHierarchy
		{
			get
			{
				return !destroyed && self && (transform.par == null || transform.par.go.activeInHierarchy);
			}
		}

		public void SetActive(bool value)
		{
			if (self == value)
				return;
			self = value;
			Engine.Sync(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in comps)
				if (c is T t)
					return t;
			return default(T);
		}

		public T AddComponent<T>() where T : Component { return (T)Engine.Add(this, typeof(T)); }

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, List<T> found)
		{
			if (!t.go.activeInHierarchy)
				return;
			foreach (Component c in t.go.comps)
				if (c is T x)
					found.Add(x);
			foreach (Transform k in t.kids)
				Collect(k, found);
		}
	}
}
