// Stand-in for the DOTween tweening library: shortcut tweens on engine components.
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		#region Transform
		/// <summary>
		/// DOTween's DOMove, DOMoveX and DOMoveY take an optional snapping argument; these do not,
		/// so they never snap.
		/// </summary>
		public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
		{
			return Make(t, () => t.position, v => t.position = v, endValue, duration);
		}

		public static Tweener DOMoveX(this Transform t, float endValue, float duration)
		{
			return Make(t, () => new Vector3(t.position.x, 0, 0), v => t.position = new Vector3(v.x, t.position.y, t.position.z), new Vector3(endValue, 0, 0), duration);
		}

		public static Tweener DOMoveY(this Transform t, float endValue, float duration)
		{
			return Make(t, () => new Vector3(0, t.position.y, 0), v => t.position = new Vector3(t.position.x, v.y, t.position.z), new Vector3(0, endValue, 0), duration);
		}

		public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false)
		{
			Tweener w = Make(t, () => new Vector3(t.localPosition.x, 0, 0), v => t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z), new Vector3(endValue, 0, 0), duration);
			w.snap = snapping;
			return w;
		}

		public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false)
		{
			Tweener w = Make(t, () => new Vector3(0, t.localPosition.y, 0), v => t.localPosition = new Vector3(t.localPosition.x, v.y, t.localPosition.z), new Vector3(0, endValue, 0), duration);
			w.snap = snapping;
			return w;
		}

		public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
		{
			return Make(t, () => t.localScale, v => t.localScale = v, endValue, duration);
		}

		public static Tweener DOScaleY(this Transform t, float endValue, float duration)
		{
			return Make(t, () => new Vector3(0, t.localScale.y, 0), v => t.localScale = new Vector3(t.localScale.x, v.y, t.localScale.z), new Vector3(0, endValue, 0), duration);
		}

		public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			Tweener w = Make(t, () => t.eulerAngles, v => t.eulerAngles = v, endValue, duration);
			w.mode = mode;
			return w;
		}

		public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			Tweener w = Make(t, () => t.localEulerAngles, v => t.localEulerAngles = v, endValue, duration);
			w.mode = mode;
			return w;
		}

		public static Tweener DOShakePosition(this Transform t, float duration, float strength, int vibrato, float randomness, bool snapping)
		{
			Tweener w = Shake(Make(t, () => t.position, v => t.position = v, Vector3.zero, duration), strength, vibrato, randomness);
			w.snap = snapping;
			return w;
		}

		public static Tweener DOShakeScale(this Transform t, float duration, float strength, int vibrato, float randomness)
		{
			return Shake(Make(t, () => t.localScale, v => t.localScale = v, Vector3.zero, duration), strength, vibrato, randomness);
		}
		#endregion

		#region Others
		public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration)
		{
			return Make(r, () => new Vector3(r.color.a, 0, 0), v => r.color = new Color(r.color.r, r.color.g, r.color.b, v.x), new Vector3(endValue, 0, 0), duration);
		}

		public static int DOPlay(this Component target)
		{
			return DOTween.Set(target, false);
		}

		public static int DOTogglePause(this Component target)
		{
			return DOTween.Set(target, null);
		}

		static Tweener Make(Object target, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 end, float duration)
		{
			return DOTween.Add(new Tweener(target, get, set, end, duration));
		}

		static Tweener Shake(Tweener w, float strength, int vibrato, float randomness)
		{
			w.relative = true;
			w.strength = strength;
			w.vibrato = vibrato;
			w.randomness = randomness;
			return w;
		}
		#endregion
	}
}
