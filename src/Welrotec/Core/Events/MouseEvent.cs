/*
 * Holds the string names used to tag mouse down, up, drag and double-click events.
 */
namespace Welrotec.Core.Events
{ 		
	public class MouseEvent
	{
		public static string MOUSE_DOWN				                = "mousedown";
		public static string MOUSE_UP				                = "mouseup";
		public static string MOUSE_MOVE				                = "mouseDrag";
		public static string DOUBLE_CLICK                           = "doubleClick";
	}
}
