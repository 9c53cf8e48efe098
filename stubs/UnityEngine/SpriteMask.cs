// Stand-in for the SpriteMask plug-in (render-only: it keeps the mask's shape values).
using UnityEngine;

public class SpriteMask : MonoBehaviour
{
	public enum Type { Rectangle }

	public Type type;
	public Vector2 size2;
	public Vector2 pivot = new Vector2(0.5f, 0.5f);
}
