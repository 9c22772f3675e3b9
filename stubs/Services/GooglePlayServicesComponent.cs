// Plain stand-in for the Google Play Games services component (not rebuilt); see GameComponentStandIn.
namespace LevelsAndLoyalty
{
	public class GooglePlayServicesComponent : GameComponentStandIn
	{
	}
}
