// Plain stand-in for the native local-notification plugin's kinds of reminder.
namespace pririto.plugins
{
	public enum NotificationType
	{
		BONUS_CREDITS
	}
}
