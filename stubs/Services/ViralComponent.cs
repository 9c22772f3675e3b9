// Plain stand-in for the invite and share SDK component (not rebuilt); see GameComponentStandIn.
namespace FacebookComponentV3
{
	public class ViralComponent : GameComponentStandIn
	{
	}
}
