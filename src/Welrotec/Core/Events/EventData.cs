/*
 * Data carried by a dispatched event (UHttp text, movie clip data, phone answers with a type).
 */
namespace Welrotec.Core.Events
{
	public class EventData
	{
		public int type;
		public object data;

		public EventData(object data)
		{
			this.data = data;
		}

		public EventData(int type, string data)
		{
			this.type = type;
			this.data = data;
		}
	}
}
