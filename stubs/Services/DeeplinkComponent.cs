// Plain stand-in for the deeplink (URL scheme) component (not rebuilt); see GameComponentStandIn.
namespace Kongregate
{
	public class DeeplinkComponent : GameComponentStandIn
	{
	}
}
