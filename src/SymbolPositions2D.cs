using UnityEngine;

/// <summary>
/// Where the symbols stand on the screen: the reel sprites of ReelsManager.
/// </summary>
public class SymbolPositions2D : MonoBehaviour
{
	public Transform GetSymbolPosition(int reel, int row)
	{
		return MonoSingleton<ReelsManager>.Instance.reels[reel].reel2DSymbolStrips[0].symbols[row].transform;
	}
}
