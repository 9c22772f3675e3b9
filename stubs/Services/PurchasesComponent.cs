// Plain stand-in for the in-app purchase SDK component (not rebuilt); see GameComponentStandIn.
namespace Commercialization
{
	public class PurchasesComponent : GameComponentStandIn
	{
	}
}
