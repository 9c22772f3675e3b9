using UnityEngine;

/// <summary>
/// The reels: on Start it makes a sprite for each cell of the machine, a reel a column, and the
/// win boxes over them; ShowSymbols shows the machine's symbols on them.
/// </summary>
public class ReelsManager : MonoSingleton<ReelsManager>
{
	public ReelDisplayConfig reelDisplayConfig = new ReelDisplayConfig();
	public Reel[] reels = new Reel[0];
	public ReelFX reelFX;
	public float symbolWidth = 180f;

	void Start()
	{
		SlotMachine machine = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine;
		float symbolHeight = symbolWidth * reelDisplayConfig.symbolAspectRatio;
		reels = new Reel[machine.numberOfReels];
		for (int i = 0; i < reels.Length; i++)
		{
			GameObject reelObject = new GameObject("Reel" + i);
			reelObject.transform.parent = transform;
			reelObject.transform.localPosition = new Vector3((symbolWidth + reelDisplayConfig.symbolSpacing) * i, 0f, 0f);
			ReelSymbolStrip2D strip = new ReelSymbolStrip2D();
			strip.symbols = new UISprite[machine.numberOfRows];
			for (int row = 0; row < machine.numberOfRows; row++)
			{
				GameObject cell = new GameObject("Row" + row);
				cell.transform.parent = reelObject.transform;
				cell.transform.localPosition = new Vector3(0f, -(symbolHeight + reelDisplayConfig.symbolSpacing) * row, 0f);
				strip.symbols[row] = cell.AddComponent<UISprite>();
			}
			reels[i] = new Reel();
			reels[i].reel2DSymbolStrips = new[] { strip };
		}
		ShowSymbols();
		MonoSingleton<WinBoxes>.Instance.CreateWinBoxes();
	}

	public void ShowSymbols()
	{
		SlotMachine machine = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine;
		for (int i = 0; i < reels.Length; i++)
		{
			for (int row = 0; row < machine.numberOfRows; row++)
			{
				reels[i].reel2DSymbolStrips[0].symbols[row].spriteName = machine.GetSymbol(i, row);
			}
		}
	}

	/// <summary>
	/// Where the symbol of a cell is, depth nearer to the viewer.
	/// </summary>
	public Vector3 GetSymbolPosition(int reel, int row, float depth)
	{
		Vector3 position = reels[reel].reel2DSymbolStrips[0].symbols[row].transform.position;
		return new Vector3(position.x, position.y, position.z - depth);
	}
}
