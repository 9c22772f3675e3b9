// Plain stand-in for the local notifications component (not rebuilt); see GameComponentStandIn.
namespace SlotsKongLocalization
{
	public class LocalNotificationsComponent : GameComponentStandIn
	{
	}
}
