// Stand-in for the DOTween tweening library: the tween runner, global controls and tween settings.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	#region DOTween
	public static class DOTween
	{
		internal static readonly List<Tween> tweens = new List<Tween>();
		static Runner runner;

		class Runner : MonoBehaviour
		{
			void Update()
			{
				foreach (Tween t in tweens.ToArray())
				{
					if (tweens.Contains(t) && !t.paused && (t.Gone || t.Advance(Time.deltaTime)))
					{
						tweens.Remove(t);
					}
				}
			}
		}

		internal static T Add<T>(T t) where T : Tween
		{
			if (runner == null)
			{
				tweens.Clear();
				runner = new GameObject("[DOTween]").AddComponent<Runner>();
			}
			tweens.Add(t);
			return t;
		}

		/// <summary>
		/// All three settings are ignored in this stub, and tweens run on first use with no setup,
		/// whereas DOTween's Init configures the library.
		/// </summary>
		public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
		{
		}

		public static Sequence Sequence()
		{
			return Add(new Sequence());
		}

		public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			return Add(new Tweener(null, getter, setter, endValue, duration));
		}

		public static void Pause()
		{
			tweens.ForEach(t => t.paused = true);
		}

		public static void Play()
		{
			tweens.ForEach(t => t.paused = false);
		}

		internal static int Set(Component target, bool? paused)
		{
			int n = 0;
			foreach (Tween t in tweens)
			{
				if ((object)target != null && (object)t.target == target)
				{
					t.paused = paused ?? !t.paused;
					n++;
				}
			}
			return n;
		}
	}
	#endregion

	#region Settings
	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			t.loops = loops;
			t.loopType = loopType;
			return t;
		}

		public static T SetRelative<T>(this T t) where T : Tween
		{
			t.relative = true;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			t.delay = delay;
			return t;
		}

		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onStart = action;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}
	}
	#endregion
}
