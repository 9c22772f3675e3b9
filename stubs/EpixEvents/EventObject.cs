// Replacement for the EpixEvents library's EventObject, written from its callers: what a listener
// is called with.
namespace Com.EpixCode.Util.Events.EpixEvents
{
	public class EventObject : global::IEventObject
	{
		public EventObject(string name, object dispatcher)
		{
			Name = name;
			Dispatcher = dispatcher;
		}

		public string Name { get; private set; }
		public object Dispatcher { get; private set; }
	}
}
