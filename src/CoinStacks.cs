using System;
using UnityEngine;

/// <summary>
/// The coin stacks of the HUD: where cashed-out coins fly.
/// </summary>
[Serializable]
public class CoinStacks
{
	public Transform cashOutTarget;
	public bool flyToTarget;

	/// <summary>
	/// Coins cashed out from now go to target; fly makes them fly there rather than appear.
	/// </summary>
	public void ChangeCashOutTarget(Transform target, bool fly)
	{
		cashOutTarget = target;
		flyToTarget = fly;
	}
}
