using System;

/// <summary>
/// The symbol sprites of a reel, one a row.
/// </summary>
[Serializable]
public class ReelSymbolStrip2D
{
	public UISprite[] symbols;

	/// <summary>
	/// Hides the reel's symbol at a row while a top symbol covers it.
	/// </summary>
	public void HideSymbol(int row)
	{
		symbols[row].gameObject.SetActive(false);
	}

	public void ShowSymbol(int row)
	{
		symbols[row].gameObject.SetActive(true);
	}
}
