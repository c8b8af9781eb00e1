// Stands in for the Spine runtime's EventData: the name of an event.
namespace Spine
{
	public class EventData
	{
		public string Name;

		public EventData(string name)
		{
			Name = name;
		}
	}
}
