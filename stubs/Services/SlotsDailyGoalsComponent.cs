// Plain stand-in for the daily goals service component (not rebuilt); see GameComponentStandIn.
namespace LevelsAndLoyalty
{
	public class SlotsDailyGoalsComponent : GameComponentStandIn
	{
	}
}
