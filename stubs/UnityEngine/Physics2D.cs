// Stand-in for the Unity 4.x engine: colliders and Physics2D.Raycast as a point hit-test.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class Collider2D : Behaviour
	{
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 center;
		public Vector2 size = new Vector2(1, 1);

		// Local box scaled by the world scale and offset by the world position.
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 c = transform.position + Vector3.Scale(center, s);
				return new Bounds(c, new Vector3(System.Math.Abs(size.x * s.x), System.Math.Abs(size.y * s.y), 0));
			}
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		// The direction is ignored: the topmost (last created) enabled collider of an active scene object
		// whose bounds contain the point.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			Collider2D best = null;
			foreach (var g in EngineHost.SceneObjects)
			{
				if (!g.activeInHierarchy) continue;
				foreach (var comp in g.components)
				{
					if (!(comp is Collider2D c) || !c.enabled || (best != null && best.serial > c.serial)) continue;
					Bounds b = c.bounds;
					if (origin.x >= b.min.x && origin.x <= b.max.x && origin.y >= b.min.y && origin.y <= b.max.y) best = c;
				}
			}
			return new RaycastHit2D { collider = best };
		}
	}
}
