/// <summary>
/// The kinds of timed sale; the server names the ones that run.
/// </summary>
public enum SaleType
{
	TimedSale10_2xTournamentWinning
}
