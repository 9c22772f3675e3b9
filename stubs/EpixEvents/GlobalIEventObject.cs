// Replacement for the EpixEvents library: the name IEventObject as the project's scripts use it
// without a using.
public interface IEventObject : Com.EpixCode.Util.Events.IEventObject
{
}
