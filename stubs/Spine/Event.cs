// Stands in for the Spine runtime's Event: here raised at the end of a non-looping animation, named after it.
namespace Spine
{
	public class Event
	{
		public EventData Data;

		public Event(EventData data)
		{
			Data = data;
		}

		public override string ToString()
		{
			return Data.Name;
		}
	}
}
