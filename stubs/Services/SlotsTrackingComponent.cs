// Plain stand-in for the analytics and tracking SDK component (not rebuilt); see GameComponentStandIn.
namespace Kongregate
{
	public class SlotsTrackingComponent : GameComponentStandIn
	{
	}
}
