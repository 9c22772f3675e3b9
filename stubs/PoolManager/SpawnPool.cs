// Replacement for the PoolManager library's SpawnPool, written from its callers.
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPool : MonoBehaviour
	{
		public string poolName;
		public bool dontReparent;
	}
}
