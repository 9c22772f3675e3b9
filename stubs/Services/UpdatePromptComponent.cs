// Plain stand-in for the store version check ('please update') component (not rebuilt); see GameComponentStandIn.
namespace Commercialization
{
	public class UpdatePromptComponent : GameComponentStandIn
	{
	}
}
