// Replacement for the PoolManager library's pool dictionary, written from its callers.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPoolsDict : Dictionary<string, SpawnPool>
	{
		/// <summary>A pool on a new GameObject of that name; it takes the name's place here.</summary>
		public SpawnPool Create(string poolName)
		{
			SpawnPool pool = new GameObject(poolName).AddComponent<SpawnPool>();
			pool.poolName = poolName;
			this[poolName] = pool;
			return pool;
		}
	}
}
