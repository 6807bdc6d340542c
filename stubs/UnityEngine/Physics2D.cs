// Stand-in for Unity's 2D physics: point raycasts, falling bodies and collision entry; 3D raycasts find nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	#region Physics2D
	public static class Physics2D
	{
		internal static readonly HashSet<(Collider2D, Collider2D)> pairs = new HashSet<(Collider2D, Collider2D)>();

		/// <summary>
		/// Direction and distance are ignored: only colliders whose axis-aligned bounds contain
		/// origin are hit, the one with the smallest z winning, where Unity casts a ray along
		/// direction.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D hit = new RaycastHit2D();
			foreach (Collider2D c in Colliders())
			{
				Bounds b = c.bounds;
				if ((layerMask & 1 << c.go.layer) != 0 && origin.x >= b.min.x && origin.x <= b.max.x && origin.y >= b.min.y && origin.y <= b.max.y
					&& (hit.collider == null || c.transform.position.z < hit.collider.transform.position.z))
					hit = new RaycastHit2D { collider = c, point = origin };
			}
			return hit;
		}

		static List<Collider2D> Colliders()
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (GameObject g in Engine.Objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.comps)
						if (c is Collider2D k && k.enabled)
							list.Add(k);
			return list;
		}

		static bool Moving(Collider2D c)
		{
			Rigidbody2D r = c.GetComponent<Rigidbody2D>();
			return r != null && !r.isKinematic;
		}

		/// <summary>
		/// Overlapping colliders are never pushed apart as Unity's solver does. A touching pair
		/// gets only OnCollisionEnter2D, once, with no Stay or Exit messages.
		/// </summary>
		internal static void Step(float dt)
		{
			foreach (GameObject g in Engine.Objects)
				if (g.activeInHierarchy && g.GetComponent<Rigidbody2D>() is Rigidbody2D r && !r.isKinematic)
				{
					r.velocity.y -= 9.81f * r.gravityScale * dt;
					r.velocity *= 1f / (1f + r.drag * dt);
					Transform t = g.transform;
					t.position += (Vector3)(r.velocity * dt);
					if (r.angularVelocity != 0)
						t.rotation = Quaternion.Euler(0, 0, r.angularVelocity * dt) * t.rotation;
				}
			List<Collider2D> all = Colliders().FindAll(c => !c.isTrigger);
			List<(Collider2D, Collider2D)> now = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider2D a = all[i], b = all[j];
					if (a.go == b.go || !Moving(a) && !Moving(b))
						continue;
					Bounds p = a.bounds, q = b.bounds;
					if (p.min.x <= q.max.x && q.min.x <= p.max.x && p.min.y <= q.max.y && q.min.y <= p.max.y)
						now.Add((a, b));
				}
			HashSet<(Collider2D, Collider2D)> last = new HashSet<(Collider2D, Collider2D)>(pairs);
			pairs.Clear();
			pairs.UnionWith(now);
			foreach ((Collider2D a, Collider2D b) in now)
				if (!last.Contains((a, b)))
				{
					Hit(a, b);
					Hit(b, a);
				}
		}

		static void Hit(Collider2D self, Collider2D other)
		{
			if (!self.go.activeInHierarchy)
				return;
			Collision2D c = new Collision2D { collider = other };
			foreach (Component m in self.go.comps.ToArray())
				Engine.Send(m, Engine.OnCollisionEnter2D, c);
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;

		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public class Collision2D
	{
		public Collider2D collider;

		public GameObject gameObject { get { return collider.gameObject; } }
	}
	#endregion

	#region Physics
	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}

	public struct RaycastHit
	{
	}
	#endregion

	#region Bodies
	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y), 0));
			}
		}

		internal override void Added()
		{
			SpriteRenderer r = GetComponent<SpriteRenderer>();
			if (r != null && r.sprite != null)
				size = r.sprite.bounds.size;
		}
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public float gravityScale = 1f, drag, angularVelocity;
		public Vector2 velocity, centerOfMass;
	}

	public struct JointMotor2D
	{
		public float motorSpeed, maxMotorTorque;
	}

	public class WheelJoint2D : Behaviour
	{
		public JointMotor2D motor;
	}
	#endregion
}
