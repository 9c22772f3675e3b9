// Replacement for the EpixEvents library's event payload interface, written from its callers.
namespace Com.EpixCode.Util.Events
{
	public interface IEventObject
	{
		string Name { get; }
		object Dispatcher { get; }
	}
}
