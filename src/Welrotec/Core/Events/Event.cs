/*
 * The object a data handler receives: the event's name and the data given to dispatch, plus the
 * framework's event names.
 */
namespace Welrotec.Core.Events
{
	public class Event
	{
		public static string ENTER_FRAME = "enterFrame";
		public static string ADDED_TO_STAGE = "addedToStage";
		public static string REMOVED_FROM_STAGE = "removedFromStage";
		public static string REMOVED = "removed";
		public static string POP_SCORE_END = "popScoreEnd";
		public static string FLY_SCORE_END = "flyScoreEnd";

		public string name;
		public object data;

		public Event(string name, object data)
		{
			this.name = name;
			this.data = data;
		}
	}
}
