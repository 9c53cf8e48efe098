// Stand-in for the Unity 4.x engine: Camera (orthographic projection only).
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		float? fixedAspect;

		// The first enabled camera on an active scene object.
		public static Camera main
		{
			get
			{
				foreach (var g in EngineHost.SceneObjects)
				{
					var c = g.camera;
					if (c != null && c.enabled && g.activeInHierarchy) return c;
				}
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		// Width / height of the screen unless set.
		public float aspect { get { return fixedAspect ?? (float)Screen.width / Screen.height; } set { fixedAspect = value; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float h = orthographicSize * 2, w = h * aspect;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * w, c.y + (p.y / Screen.height - 0.5f) * h, c.z + p.z);
		}
	}
}
