// Stand-in for Unity's Transform: local TRS composed with the parents'.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		internal Transform par;
		internal readonly List<Transform> kids = new List<Transform>();

		#region Local
		public Vector3 localPosition
		{
			get { return lp; }
			set { lp = value; }
		}

		public Quaternion localRotation
		{
			get { return lr; }
			set { lr = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return lr.eulerAngles; }
			set { lr = Quaternion.Euler(value); }
		}

		public Vector3 localScale
		{
			get { return ls; }
			set { ls = value; }
		}
		#endregion

		#region World
		public Vector3 position
		{
			get { return par == null ? lp : par.Point(lp); }
			set { lp = par == null ? value : par.InversePoint(value); }
		}

		public Quaternion rotation
		{
			get { return par == null ? lr : par.rotation * lr; }
			set { lr = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale { get { return par == null ? ls : Vector3.Scale(par.lossyScale, ls); } }

		Vector3 Point(Vector3 p)
		{
			p = lp + lr * Vector3.Scale(ls, p);
			return par == null ? p : par.Point(p);
		}

		Vector3 InversePoint(Vector3 p)
		{
			if (par != null)
				p = par.InversePoint(p);
			return Div(Quaternion.Inverse(lr) * (p - lp), ls);
		}

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z)); }
		#endregion

		#region Hierarchy
		public Transform parent
		{
			get { return par; }
			set { SetParent(value); }
		}

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if ((object)p == par)
				return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			if (par != null)
				par.kids.Remove(this);
			par = p;
			if (p != null)
				p.kids.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				ls = Div(ws, p == null ? Vector3.one : p.lossyScale);
			}
			Engine.Sync(go);
		}

		/// <summary>
		/// Only direct children are matched by exact name, where Unity also accepts a
		/// slash-separated path.
		/// </summary>
		public Transform FindChild(string name) { return kids.Find(k => k.name == name); }
		#endregion
	}
}
