using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A slot machine: reels x rows of symbols drawn from per-reel strips, pay lines, a paytable and a
/// queue of spin tokens (respins go first, free spins after them). Three or more free-spin symbols
/// give free spins; on Plato, Pits and Flaming Phoenix three or more wilds lock and give respins.
/// </summary>
public class SlotMachine
{
	public enum MachineType
	{
		ReelsOne,
		Tumble,
		Stacked,
		BlazingSevens,
		FiveStar,
		Knight,
		Pyramid,
		Starburst,
		ThunderBuffalo,
		FortunateWheel,
		AtlantisCity,
		Casino,
		Plato,
		Pits,
		FlamingPhoenix
	}

	/// <summary>
	/// NORMAL, the 0 value, is a paid spin and what NextToken gives when no token is queued.
	/// </summary>
	public enum SpinType
	{
		NORMAL,
		RESPIN,
		FREESPIN
	}

	public const string SYMBOL_SCATTER = "scatter";
	public const string SYMBOL_WILD = "wild";
	public const string SYMBOL_MINIGAME = "minigame";
	public const string SYMBOL_FREESPIN = "freespin";
	public const string SYMBOL_JACKPOT = "jackpot";
	public const string SYMBOL_XP = "xp";

	private static readonly string[] strips =
	{
		"cherry,lemon,bell,cherry,bar,lemon,seven,cherry,wild,lemon,bell,freespin,cherry,bar,lemon,scatter,bell,cherry,minigame,xp",
		"lemon,cherry,bar,bell,cherry,wild,lemon,seven,cherry,bell,freespin,lemon,cherry,bar,scatter,lemon,bell,jackpot,cherry,minigame",
		"bell,cherry,lemon,wild,bar,cherry,lemon,freespin,bell,seven,cherry,lemon,scatter,bar,cherry,wild,bell,lemon,xp,minigame",
		"cherry,bar,lemon,bell,cherry,seven,wild,lemon,cherry,freespin,bell,bar,lemon,cherry,scatter,bell,lemon,jackpot,cherry,minigame",
		"lemon,bell,cherry,bar,lemon,cherry,seven,bell,wild,cherry,lemon,freespin,bar,cherry,bell,scatter,lemon,cherry,xp,minigame"
	};

	// Pays for 3, 4 and 5 of a kind, times the bet; a line of wilds pays the wild's.
	private static readonly Dictionary<string, decimal[]> paytable = new Dictionary<string, decimal[]>
	{
		{ "cherry", new decimal[] { 5, 10, 25 } },
		{ "lemon", new decimal[] { 5, 15, 30 } },
		{ "bell", new decimal[] { 10, 25, 50 } },
		{ "bar", new decimal[] { 15, 40, 100 } },
		{ "seven", new decimal[] { 25, 75, 250 } }
	};

	private static readonly decimal[] wildPays = { 50, 150, 500 };

	public static readonly List<int[]> lines = new List<int[]>
	{
		new[] { 1, 1, 1, 1, 1 }, new[] { 0, 0, 0, 0, 0 }, new[] { 2, 2, 2, 2, 2 }, new[] { 0, 1, 2, 1, 0 },
		new[] { 2, 1, 0, 1, 2 }, new[] { 1, 0, 0, 0, 1 }, new[] { 1, 2, 2, 2, 1 }, new[] { 0, 0, 1, 2, 2 },
		new[] { 2, 2, 1, 0, 0 }, new[] { 1, 2, 1, 0, 1 }, new[] { 1, 0, 1, 2, 1 }, new[] { 0, 1, 1, 1, 0 },
		new[] { 2, 1, 1, 1, 2 }, new[] { 0, 1, 0, 1, 0 }, new[] { 2, 1, 2, 1, 2 }, new[] { 1, 1, 0, 1, 1 },
		new[] { 1, 1, 2, 1, 1 }, new[] { 0, 0, 2, 0, 0 }, new[] { 2, 2, 0, 2, 2 }, new[] { 0, 2, 2, 2, 0 }
	};

	private const int RESPINS_FOR_WILDS = 3;

	public MachineType type;
	public SpinType spinType;
	public readonly int numberOfReels = 5;
	public readonly int numberOfRows = 3;
	public decimal bet = 1;
	public bool[,] symbolsLocked;
	public decimal finalCreditPayout;
	public int freespinsGained;
	public decimal totalFreespinPayout;
	public bool nudging;
	public decimal creditWinningsMult = 1;
	public decimal minigameHitCreditValue;

	/// <summary>
	/// The wins of the last spin: line wins, then the scatter, free-spin and minigame wins.
	/// </summary>
	public readonly List<ReelWinProperties> wins = new List<ReelWinProperties>();

	protected readonly string[,] symbols;
	protected readonly List<SpinType> tokens = new List<SpinType>();

	public SlotMachine()
	{
		symbols = new string[numberOfReels, numberOfRows];
		symbolsLocked = new bool[numberOfReels, numberOfRows];
		Draw();
	}

	public static SlotMachine Create(MachineType type)
	{
		SlotMachine machine;
		switch (type)
		{
			case MachineType.AtlantisCity:
				machine = new AtlantisSlotMachine();
				break;
			case MachineType.Casino:
				machine = new CasinoSlotMachine();
				break;
			case MachineType.Plato:
				machine = new PlatoSlotMachine();
				break;
			case MachineType.Starburst:
				machine = new StarburstSlotMachine();
				break;
			case MachineType.FiveStar:
				machine = new FiveStarSlotMachine();
				break;
			default:
				machine = new SlotMachine();
				break;
		}
		machine.type = type;
		return machine;
	}

	public List<int[]> lineStrings
	{
		get { return lines; }
	}

	public int numberOfLines
	{
		get { return lines.Count; }
	}

	public decimal PlayPriceForBetLevel(decimal bet)
	{
		return bet * numberOfLines;
	}

	public bool IsLineSymbol(string symbol)
	{
		return symbol != null && paytable.ContainsKey(symbol);
	}

	public SpinType NextToken()
	{
		return tokens.Count > 0 ? tokens[0] : SpinType.NORMAL;
	}

	public int GetTokenCount(SpinType type)
	{
		return tokens.FindAll(token => token == type).Count;
	}

	public string GetSymbol(int reel, int row)
	{
		return symbols[reel, row];
	}

	/// <summary>
	/// Respins go before any queued free spin; free spins go to the end.
	/// </summary>
	public void QueueTokens(SpinType type, int count)
	{
		for (int i = 0; i < count; i++)
		{
			if (type == SpinType.RESPIN)
			{
				tokens.Insert(0, type);
			}
			else
			{
				tokens.Add(type);
			}
		}
	}

	/// <summary>
	/// Takes the next token as the spin's type and draws the unlocked cells. Locks hold only into
	/// respins.
	/// </summary>
	public void StartSpin()
	{
		spinType = NextToken();
		if (tokens.Count > 0)
		{
			tokens.RemoveAt(0);
		}
		freespinsGained = 0;
		minigameHitCreditValue = 0;
		if (spinType == SpinType.NORMAL)
		{
			finalCreditPayout = 0;
		}
		if (spinType != SpinType.RESPIN)
		{
			ReleaseLocks();
		}
		Draw();
		OnDrawn();
	}

	protected virtual void ReleaseLocks()
	{
		symbolsLocked = new bool[numberOfReels, numberOfRows];
	}

	private void Draw()
	{
		for (int reel = 0; reel < numberOfReels; reel++)
		{
			string[] strip = strips[reel].Split(',');
			int stop = UnityEngine.Random.Range(0, strip.Length);
			for (int row = 0; row < numberOfRows; row++)
			{
				if (!symbolsLocked[reel, row])
				{
					symbols[reel, row] = strip[(stop + row) % strip.Length];
				}
			}
		}
	}

	protected virtual void OnDrawn()
	{
	}

	/// <summary>
	/// Finds the spin's wins and returns what they pay; queues the free spins and respins they give.
	/// </summary>
	public decimal EvaluateSpin()
	{
		wins.Clear();
		decimal total = 0;
		for (int i = 0; i < lines.Count; i++)
		{
			ReelWinProperties win = EvaluateLine(i);
			if (win != null)
			{
				wins.Add(win);
				total += win.amount;
			}
		}
		List<int[]> scatters = Cells(SYMBOL_SCATTER);
		if (scatters.Count >= 3)
		{
			decimal[] scatterPays = { 2, 10, 50 };
			total += AddWin(scatters, bet * numberOfLines * scatterPays[Math.Min(scatters.Count, 5) - 3], string.Empty).amount;
		}
		List<int[]> freeSpinSymbols = Cells(SYMBOL_FREESPIN);
		if (freeSpinSymbols.Count >= 3)
		{
			freespinsGained = 5 * (freeSpinSymbols.Count - 2);
			if (spinType != SpinType.FREESPIN && GetTokenCount(SpinType.FREESPIN) == 0)
			{
				totalFreespinPayout = 0;
			}
			QueueTokens(SpinType.FREESPIN, freespinsGained);
			AddWin(freeSpinSymbols, 0, "+" + freespinsGained);
		}
		List<int[]> minigames = Cells(SYMBOL_MINIGAME);
		if (type == MachineType.FortunateWheel && minigames.Count > 0)
		{
			minigameHitCreditValue = bet * numberOfLines * minigames.Count;
			total += AddWin(minigames, minigameHitCreditValue, minigameHitCreditValue.ToString(Game.numberFormatInt)).amount;
		}
		List<int[]> wilds = Cells(SYMBOL_WILD);
		if (!HoldsWilds() && wilds.Count >= 3 && (type == MachineType.Plato || type == MachineType.Pits || type == MachineType.FlamingPhoenix))
		{
			foreach (int[] cell in wilds)
			{
				symbolsLocked[cell[0], cell[1]] = true;
			}
			QueueTokens(SpinType.RESPIN, RESPINS_FOR_WILDS);
		}
		total += OnEvaluated(total);
		finalCreditPayout = total;
		if (spinType == SpinType.FREESPIN)
		{
			totalFreespinPayout += total;
		}
		return total;
	}

	/// <summary>
	/// Whether the spin plays with the wild feature's wilds held, so that they give no new feature.
	/// </summary>
	protected virtual bool HoldsWilds()
	{
		return spinType == SpinType.RESPIN;
	}

	/// <summary>
	/// What a machine type adds to the spin's wins; it may queue tokens too.
	/// </summary>
	protected virtual decimal OnEvaluated(decimal won)
	{
		return 0;
	}

	private ReelWinProperties EvaluateLine(int index)
	{
		string lineSymbol = null;
		int count = 0;
		for (int reel = 0; reel < numberOfReels; reel++)
		{
			string symbol = symbols[reel, lines[index][reel]];
			if (symbol == SYMBOL_WILD || (lineSymbol == null && IsLineSymbol(symbol)) || symbol == lineSymbol)
			{
				lineSymbol = symbol == SYMBOL_WILD ? lineSymbol : symbol;
				count++;
				continue;
			}
			break;
		}
		if (count < 3)
		{
			return null;
		}
		decimal[] pays = lineSymbol == null ? wildPays : paytable[lineSymbol];
		ReelWinProperties win = new ReelWinProperties();
		win.lineNumber = index + 1;
		win.amount = pays[count - 3] * bet * creditWinningsMult;
		for (int reel = 0; reel < count; reel++)
		{
			win.cells.Add(new[] { reel, lines[index][reel] });
		}
		return win;
	}

	protected ReelWinProperties AddWin(List<int[]> cells, decimal amount, string text)
	{
		ReelWinProperties win = new ReelWinProperties();
		win.cells = cells;
		win.amount = amount;
		win.symbolText = text;
		wins.Add(win);
		return win;
	}

	public int CountSymbol(string symbol)
	{
		return Cells(symbol).Count;
	}

	protected List<int[]> Cells(string symbol)
	{
		List<int[]> cells = new List<int[]>();
		for (int reel = 0; reel < numberOfReels; reel++)
		{
			for (int row = 0; row < numberOfRows; row++)
			{
				if (symbols[reel, row] == symbol)
				{
					cells.Add(new[] { reel, row });
				}
			}
		}
		return cells;
	}
}
