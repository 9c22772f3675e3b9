// Plain stand-in for the ad network SDK component (not rebuilt); see GameComponentStandIn.
namespace Commercialization
{
	public class AdsComponent : GameComponentStandIn
	{
	}
}
