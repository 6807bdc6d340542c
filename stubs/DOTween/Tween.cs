// Stand-in for the DOTween tweening library: tweens, sequences, eases and their settings.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	public enum Ease { InSine, InOutSine, InQuad, OutQuad, OutExpo, OutBack, InElastic, OutElastic, InOutBounce }
	public enum LoopType { Restart, Yoyo }
	public enum RotateMode { Fast, FastBeyond360 }
	public enum LogBehaviour { ErrorsOnly }

	#region Tween
	public abstract class Tween
	{
		internal UnityEngine.Object target;
		internal float dur, delay, elapsed, at, pos;
		internal int loops = 1, round;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal bool relative, started, paused;
		internal TweenCallback onStart, onComplete;

		internal bool Gone
		{
			get { return (object)target != null && target == null; }
		}

		/// <summary>
		/// Gives one loop's length whatever SetLoops set, while DOTween's Duration() counts all
		/// loops by default.
		/// </summary>
		public float Duration()
		{
			return dur;
		}

		internal void Start()
		{
			started = true;
			Begin();
			if (onStart != null)
			{
				onStart();
			}
		}

		internal bool Advance(float dt)
		{
			elapsed += dt;
			if (!started)
			{
				if (elapsed < delay)
				{
					return false;
				}
				Start();
			}
			float t = elapsed - delay;
			bool end = dur <= 0 || loops >= 0 && t >= dur * loops;
			int r = end ? Math.Max(loops, 1) - 1 : (int)(t / dur);
			for (; round < r; round++)
			{
				Render(Pos(round, dur));
			}
			Render(Pos(r, end ? dur : t - r * dur));
			if (end && onComplete != null)
			{
				onComplete();
			}
			return end;
		}

		float Pos(int r, float p)
		{
			return loopType == LoopType.Yoyo && r % 2 == 1 ? dur - p : p;
		}

		internal abstract void Begin();
		internal abstract void Render(float p);
	}
	#endregion

	#region Tweener
	public class Tweener : Tween
	{
		internal DOGetter<Vector3> get;
		internal DOSetter<Vector3> set;
		internal Vector3 start, end, given;
		internal RotateMode? mode;
		internal bool snap;
		internal float strength, randomness;
		internal int vibrato;
		Vector3[] shake;

		internal Tweener(UnityEngine.Object target, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 end, float dur)
		{
			this.target = target;
			this.get = get;
			this.set = set;
			given = end;
			this.dur = dur;
		}

		internal override void Begin()
		{
			start = get();
			end = relative ? start + given : given;
			if (mode == RotateMode.Fast)
			{
				end = start + new Vector3(Turn(start.x, end.x), Turn(start.y, end.y), Turn(start.z, end.z));
			}
			if (strength != 0)
			{
				int n = Math.Max(2, (int)(Math.Abs(vibrato) * dur));
				shake = new Vector3[n + 1];
				float a = UnityEngine.Random.Range(0f, 360f);
				for (int i = 1; i < n; i++)
				{
					a += 180 + UnityEngine.Random.Range(-randomness, randomness);
					float s = strength * (n - i) / n;
					shake[i] = new Vector3(MathF.Cos(a * MathF.PI / 180) * s, MathF.Sin(a * MathF.PI / 180) * s, 0);
				}
			}
		}

		static float Turn(float from, float to)
		{
			return ((to - from) % 360 + 540) % 360 - 180;
		}

		internal override void Render(float p)
		{
			float e = Eval(ease, dur > 0 ? p / dur : 1);
			Vector3 v = start + (end - start) * e;
			if (shake != null)
			{
				float s = Math.Clamp(e, 0, 1) * (shake.Length - 1);
				int i = Math.Min((int)s, shake.Length - 2);
				v = start + shake[i] + (shake[i + 1] - shake[i]) * (s - i);
			}
			if (snap)
			{
				v = new Vector3(MathF.Round(v.x), MathF.Round(v.y), MathF.Round(v.z));
			}
			set(v);
		}

		static float Eval(Ease ease, float t)
		{
			const float c1 = 1.70158f, c4 = 2 * MathF.PI / 3;
			switch (ease)
			{
				case Ease.InSine: return 1 - MathF.Cos(t * MathF.PI / 2);
				case Ease.InOutSine: return (1 - MathF.Cos(MathF.PI * t)) / 2;
				case Ease.InQuad: return t * t;
				case Ease.OutQuad: return 1 - (1 - t) * (1 - t);
				case Ease.OutExpo: return t >= 1 ? 1 : 1 - MathF.Pow(2, -10 * t);
				case Ease.OutBack: return 1 + (c1 + 1) * MathF.Pow(t - 1, 3) + c1 * (t - 1) * (t - 1);
				case Ease.InElastic: return t <= 0 || t >= 1 ? t : -MathF.Pow(2, 10 * t - 10) * MathF.Sin((10 * t - 10.75f) * c4);
				case Ease.OutElastic: return t <= 0 || t >= 1 ? t : MathF.Pow(2, -10 * t) * MathF.Sin((10 * t - 0.75f) * c4) + 1;
				default: return t < 0.5f ? (1 - Bounce(1 - 2 * t)) / 2 : (1 + Bounce(2 * t - 1)) / 2;
			}
		}

		static float Bounce(float t)
		{
			const float n = 7.5625f, d = 2.75f;
			if (t < 1 / d)
			{
				return n * t * t;
			}
			if (t < 2 / d)
			{
				return n * (t -= 1.5f / d) * t + 0.75f;
			}
			if (t < 2.5f / d)
			{
				return n * (t -= 2.25f / d) * t + 0.9375f;
			}
			return n * (t -= 2.625f / d) * t + 0.984375f;
		}
	}
	#endregion

	#region Sequence
	public class Sequence : Tween
	{
		readonly List<Tween> items = new List<Tween>();
		float last, joinAt;

		internal Sequence()
		{
		}

		public Sequence Append(Tween t)
		{
			return Insert(dur, t);
		}

		public Sequence Join(Tween t)
		{
			return Insert(joinAt, t);
		}

		public Sequence Insert(float time, Tween t)
		{
			DOTween.tweens.Remove(t);
			t.at = joinAt = time;
			int i = items.FindIndex(x => x.at > time);
			items.Insert(i < 0 ? items.Count : i, t);
			dur = Math.Max(dur, time + t.dur);
			return this;
		}

		internal override void Begin()
		{
		}

		internal override void Render(float p)
		{
			bool back = p < last;
			for (int k = 0; k < items.Count; k++)
			{
				Tween t = items[back ? items.Count - 1 - k : k];
				float q = Math.Clamp(p - t.at, 0, t.dur);
				if (t.Gone || t.started && q == t.pos || !t.started && (back || p < t.at))
				{
					continue;
				}
				bool done = !back && q >= t.dur && (!t.started || t.pos < t.dur);
				if (!t.started)
				{
					t.Start();
				}
				t.pos = q;
				t.Render(q);
				if (done && t.onComplete != null)
				{
					t.onComplete();
				}
			}
			last = p;
		}
	}
	#endregion
}
