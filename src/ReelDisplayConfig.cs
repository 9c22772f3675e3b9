using System;

/// <summary>
/// How the reels are shown.
/// </summary>
[Serializable]
public class ReelDisplayConfig
{
	public float highlightBurstScale = 1.3f;
	public bool useSpecialSymbolFX;
	public float symbolAspectRatio = 1f;
	public float symbolSpacing = 10f;
}
