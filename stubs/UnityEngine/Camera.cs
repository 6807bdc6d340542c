// Stand-in for Unity's orthographic Camera.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>
		/// Fixed at 5 and cannot be set here, unlike Unity's public orthographicSize.
		/// </summary>
		float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.Objects)
					if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.enabled)
						return c;
				return null;
			}
		}

		Vector2 Half { get { return new Vector2(orthographicSize * Screen.width / Screen.height, orthographicSize); } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			Vector2 h = Half;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * h.x, c.y + (p.y / Screen.height * 2 - 1) * h.y, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			Vector2 h = Half;
			return new Vector3(((p.x - c.x) / h.x + 1) / 2 * Screen.width, ((p.y - c.y) / h.y + 1) / 2 * Screen.height, p.z - c.z);
		}
	}
}
