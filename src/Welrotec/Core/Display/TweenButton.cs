/*
 * A plain clickable display object; InteractiveObject turns the engine's mouse callbacks into
 * MOUSE_DOWN / MOUSE_UP dispatches.
 */
namespace Welrotec.Core.Display
{
	public class TweenButton : InteractiveObject
	{
	}
}
