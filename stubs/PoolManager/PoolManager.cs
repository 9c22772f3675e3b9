// Replacement for the PoolManager library (PathologicalGames), written from its callers: the pools
// by name.
namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}
}
