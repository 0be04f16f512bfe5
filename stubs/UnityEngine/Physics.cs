// Stand-in for the Unity engine: box colliders, the ray cast from a touch, and an orthographic camera
// where a world unit is a screen pixel and the screen's centre is the camera's position.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal Vector3 Min { get { return transform.position + center - size * 0.5f; } }
		internal Vector3 Max { get { return transform.position + center + size * 0.5f; } }

		internal bool Overlaps(Collider o)
		{
			Vector3 a0 = Min, a1 = Max, b0 = o.Min, b1 = o.Max;
			// Only x and y are compared; Unity's box overlap also needs z.
			return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y;
		}
	}

	public class BoxCollider : Collider { }

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider c in Engine.LiveColliders())
			{
				Vector3 min = c.Min, max = c.Max;
				// The direction is ignored: any box under the ray's x and y is a hit, and the
				// lowest z wins; Unity traces the ray along its direction.
				if (ray.origin.x < min.x || ray.origin.x > max.x || ray.origin.y < min.y || ray.origin.y > max.y || min.z >= best)
					continue;
				best = min.z;
				hitInfo.collider = c;
				hitInfo.point = new Vector3(ray.origin.x, ray.origin.y, min.z);
			}
			return hitInfo.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); }
		}

		public static Camera mainCamera { get { return main; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 p = transform.position;
			return new Ray(new Vector3(position.x - Screen.width / 2f + p.x, position.y - Screen.height / 2f + p.y, p.z), Vector3.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			return new Vector3(position.x - p.x + Screen.width / 2f, position.y - p.y + Screen.height / 2f, position.z - p.z);
		}
	}
}
