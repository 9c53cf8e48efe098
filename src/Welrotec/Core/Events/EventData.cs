/*
 * Data carried by a dispatched event (UHttp text, movie clip data, phone answers).
 */
namespace Welrotec.Core.Events
{
	public class EventData
	{
		public object data;

		public EventData(object data)
		{
			this.data = data;
		}

		public EventData(int type, string data)
		{
			this.data = data;
		}
	}
}
