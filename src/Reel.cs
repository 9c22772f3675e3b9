using System;

/// <summary>
/// One reel of ReelsManager.
/// </summary>
[Serializable]
public class Reel
{
	public ReelSymbolStrip2D[] reel2DSymbolStrips;
}
