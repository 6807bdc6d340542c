// Stand-in for Unity's player loop (the host drives it), with Time and Screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> comps = new List<Component>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<Type, MethodInfo[]> cache = new Dictionary<Type, MethodInfo[]>();
		/// <summary>
		/// Only these messages reach scripts; OnDestroy, LateUpdate, triggers and collision exit or
		/// stay, which Unity sends, are never called here.
		/// </summary>
		static readonly string[] names = { "Awake", "OnEnable", "Start", "Update", "FixedUpdate", "OnDisable", "OnCollisionEnter2D", "OnApplicationQuit" };
		internal const int Awake = 0, OnEnable = 1, Start = 2, Update = 3, FixedUpdate = 4, OnDisable = 5, OnCollisionEnter2D = 6, OnApplicationQuit = 7;
		static bool running;
		static float fixedTime;
		static int frame;

		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		#region Frame
		public static void Frame(float deltaTime)
		{
			frame++;
			Time.time += deltaTime;
			Time.deltaTime = deltaTime;
			Input.Next();
			if (!running)
			{
				running = true;
				Wake(comps.ToArray());
			}
			foreach (Component c in comps.ToArray())
				if (c is MonoBehaviour && !c.started && Live(c))
				{
					c.started = true;
					if (Send(c, Start) is IEnumerator e)
						((MonoBehaviour)c).StartCoroutine(e);
				}
			fixedTime += deltaTime;
			while (fixedTime >= Time.fixedDeltaTime - 1e-5f)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Broadcast(FixedUpdate, true);
				Physics2D.Step(Time.fixedDeltaTime);
			}
			Time.deltaTime = deltaTime;
			Broadcast(Update, true);
			foreach (Coroutine r in routines.ToArray())
				if (routines.Contains(r) && r.frame < frame && Time.time >= r.wakeAt - 1e-4f)
					Step(r);
			foreach (Component c in comps.ToArray())
				if (c is AudioSource a && a.go.activeInHierarchy)
					a.Tick(deltaTime);
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
				if (d.Value <= Time.time + 1e-4f)
				{
					doomed.Remove(d);
					Kill(d.Key);
				}
		}

		public static void Reset()
		{
			foreach (Component c in comps.ToArray())
				if (c.on)
				{
					c.on = false;
					Send(c, OnDisable);
				}
			foreach (Component c in comps)
				c.destroyed = c.go.destroyed = true;
			comps.Clear();
			objects.Clear();
			routines.Clear();
			doomed.Clear();
			running = false;
			fixedTime = Time.time = Time.deltaTime = 0;
			Input.Clear();
			Physics2D.pairs.Clear();
			PlayerPrefs.Clear();
			Resources.assets.Clear();
			Debug.Lines.Clear();
			Application.HasQuit = false;
		}
		#endregion

		#region Lifecycle
		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Attach(GameObject go, Component c)
		{
			c.go = go;
			go.comps.Add(c);
			comps.Add(c);
		}

		internal static Component Add(GameObject go, Type t)
		{
			Component c = (Component)Activator.CreateInstance(t, true);
			Attach(go, c);
			c.Added();
			Wake(new[] { c });
			return c;
		}

		static bool Live(Component c) { return running && !c.destroyed && c.go.activeInHierarchy && (!(c is Behaviour b) || b.en); }

		static List<Component> Tree(GameObject go)
		{
			List<Component> list = new List<Component>();
			Collect(go.transform, list);
			return list;
		}

		static void Collect(Transform t, List<Component> list)
		{
			list.AddRange(t.go.comps);
			foreach (Transform k in t.kids.ToArray())
				Collect(k, list);
		}

		internal static void Sync(GameObject go) { Wake(Tree(go)); }

		internal static void Wake(IList<Component> list)
		{
			// Before the first Frame nothing is woken, so components added then get Awake and
			// OnEnable only on that Frame, while Unity's AddComponent calls Awake at once.
			if (!running)
				return;
			foreach (Component c in list)
				if (!c.awoken && !c.destroyed && c.go.activeInHierarchy)
				{
					c.awoken = true;
					Send(c, Awake);
				}
			foreach (Component c in list)
			{
				bool want = c.awoken && Live(c);
				if (want != c.on)
				{
					c.on = want;
					Send(c, want ? OnEnable : OnDisable);
				}
				if (c is MonoBehaviour && !c.go.activeInHierarchy)
					routines.RemoveAll(r => r.owner == c);
			}
		}

		internal static void Broadcast(int message, bool startedOnly)
		{
			foreach (Component c in comps.ToArray())
				if (c is MonoBehaviour && (c.started || !startedOnly) && Live(c))
					Send(c, message);
		}

		internal static object Send(Component c, int message, object arg = null)
		{
			if (!(c is MonoBehaviour))
				return null;
			MethodInfo m = Methods(c.GetType())[message];
			if (m == null)
				return null;
			try
			{
				return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				// The script's exception is rethrown and ends the whole Frame, where Unity logs it
				// and goes on with the other scripts.
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				return null;
			}
		}

		static MethodInfo[] Methods(Type type)
		{
			if (cache.TryGetValue(type, out MethodInfo[] found))
				return found;
			found = new MethodInfo[names.Length];
			for (int i = 0; i < names.Length; i++)
				for (Type t = type; found[i] == null && t != typeof(MonoBehaviour); t = t.BaseType)
					found[i] = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == names[i] && m.GetParameters().Length <= 1);
			return cache[type] = found;
		}

		internal static void Step(Coroutine r)
		{
			if (!r.routine.MoveNext())
			{
				routines.Remove(r);
				return;
			}
			r.frame = frame;
			// Any yield other than WaitForSeconds resumes on the next frame, so a yielded
			// coroutine or WaitForFixedUpdate is not waited on as in Unity.
			r.wakeAt = r.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
		}
		#endregion

		#region Destroy
		internal static void Doom(Object obj, float t) { doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		static void Kill(Object obj)
		{
			// Destroying a Transform is silently ignored, where Unity refuses it with an error.
			if (obj == null || obj is Transform || !(obj is GameObject || obj is Component))
				return;
			GameObject go = obj as GameObject;
			List<Component> list = go != null ? Tree(go) : new List<Component> { (Component)obj };
			foreach (Component c in list)
				if (c.on)
				{
					c.on = false;
					Send(c, OnDisable);
				}
			if (go != null && go.transform.par != null)
			{
				go.transform.par.kids.Remove(go.transform);
				go.transform.par = null;
			}
			foreach (Component c in list)
			{
				c.destroyed = true;
				if ((object)go == null)
					c.go.comps.Remove(c);
				else
					c.go.destroyed = true;
			}
			comps.RemoveAll(c => c.destroyed);
			objects.RemoveAll(o => o.destroyed);
			routines.RemoveAll(r => r.owner.destroyed);
		}
		#endregion

		#region Instantiate
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject src = original is Component oc ? oc.go : original as GameObject;
			if (src == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(src.transform, null, map);
			foreach (KeyValuePair<object, object> kv in map.ToArray())
				if (kv.Key is Component a && !(a is Transform))
					CopyFields(a, (Component)kv.Value, map);
			copy.name = src.name + "(Clone)";
			copy.transform.lp = position ?? src.transform.position;
			copy.transform.lr = position.HasValue ? rotation : src.transform.rotation;
			Sync(copy);
			return (Object)map[original];
		}

		static GameObject CopyTree(Transform s, Transform parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(s.go.name) { tag = s.go.tag, layer = s.go.layer, self = s.go.self };
			Transform t = g.transform;
			map[s.go] = g;
			map[s] = t;
			foreach (Component c in s.go.comps)
				if (!(c is Transform))
				{
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					Attach(g, n);
					map[c] = n;
				}
			t.lp = s.lp;
			t.lr = s.lr;
			t.ls = s.ls;
			t.par = parent;
			parent?.kids.Add(t);
			foreach (Transform k in s.kids)
				CopyTree(k, t, map);
			return g;
		}

		static void CopyFields(Component a, Component b, Dictionary<object, object> map)
		{
			if (a is Behaviour ba)
				((Behaviour)b).en = ba.en;
			// Every instance field is copied, private and unserialized ones included, where
			// Unity's Instantiate copies only serialized fields.
			for (Type t = a.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(b, Remap(f.GetValue(a), map));
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v is Object && map.TryGetValue(v, out object m))
				return m;
			if (v is Array arr && arr.Rank == 1)
			{
				Array n = (Array)arr.Clone();
				for (int i = 0; i < n.Length; i++)
					n.SetValue(Remap(n.GetValue(i) as Object, map) ?? n.GetValue(i), i);
				return n;
			}
			if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in list)
					n.Add(x is Object ? Remap(x, map) : x);
				return n;
			}
			return v;
		}
		#endregion
	}

	public static class Time
	{
		public static float time, deltaTime;

		/// <summary>
		/// Fixed at Unity's default of 0.02 and cannot be set, unlike in Unity.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}
}
