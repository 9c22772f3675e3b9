// Plain stand-in for the native leaderboards service component (not rebuilt); see GameComponentStandIn.
namespace LevelsAndLoyalty
{
	public class SlotsNativeLeaderboardsComponent : GameComponentStandIn
	{
	}
}
