// Plain stand-in for the Facebook SDK component (not rebuilt); see GameComponentStandIn.
namespace FacebookComponentV3
{
	public class FacebookComponent : GameComponentStandIn
	{
	}
}
