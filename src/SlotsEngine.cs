using System.Collections;
using UnityEngine;

/// <summary>
/// The slot engine: it owns the current machine and plays its spins. A spin takes the machine's
/// next token (a paid one costs PlayPriceForBetLevel of the bet), shows the drawn symbols after
/// spinTime, pays the wins, hands them to ReelWinCycler and WinBoxes, and posts OnSpinStarted,
/// OnSpinEnded and OnPlayerWin. Respins, and the free spins once started, play on by themselves;
/// an overlay (a popup) blocks spinning.
/// </summary>
public class SlotsEngine : MonoSingletonSelfGenerating<SlotsEngine>
{
	public enum State
	{
		OVERLAY
	}

	public float spinTime = 1f;
	public float nextSpinDelay = 1.5f;

	private SlotMachine currentMachine;
	private int overlays;
	private bool inFreeSpins;

	public bool spinning { get; private set; }

	/// <summary>
	/// The machine of the current level, made on first use.
	/// </summary>
	public SlotMachine machine
	{
		get
		{
			if (currentMachine == null)
			{
				currentMachine = SlotMachine.Create(LevelManager.CurrentLevel != null ? LevelManager.CurrentLevel.machineType : SlotMachine.MachineType.ReelsOne);
			}
			return currentMachine;
		}
	}

	/// <summary>
	/// Starts the current level's machine afresh, as a newly loaded machine scene.
	/// </summary>
	public void LoadMachine()
	{
		currentMachine = null;
		overlays = 0;
		inFreeSpins = false;
		if (MonoSingleton<ReelsManager>.Instance != null)
		{
			MonoSingleton<ReelsManager>.Instance.ShowSymbols();
		}
		if (MonoSingleton<GameControlUI>.Instance != null)
		{
			MonoSingleton<GameControlUI>.Instance.ShowSpinControls();
		}
	}

	public void AddOverlay()
	{
		overlays++;
	}

	public void RemoveOverlay()
	{
		if (overlays > 0)
		{
			overlays--;
		}
	}

	public bool HasState(State state)
	{
		return state == State.OVERLAY && overlays > 0;
	}

	public void PlayerPressSpinButton()
	{
		if (spinning || HasState(State.OVERLAY))
		{
			return;
		}
		SlotMachine slots = machine;
		if (slots.NextToken() == SlotMachine.SpinType.NORMAL)
		{
			decimal price = slots.PlayPriceForBetLevel(slots.bet);
			if (App.Player.credits < price)
			{
				Debug.Log("Not enough credits to spin: " + price.ToString(Game.numberFormatInt));
				return;
			}
			App.Player.AddCredits(-price);
		}
		spinning = true;
		WinBoxes winBoxes = MonoSingleton<WinBoxes>.Instance;
		if (winBoxes != null)
		{
			winBoxes.ClearLocks();
			winBoxes.HideAll();
		}
		if (MonoSingleton<ReelWinCycler>.Instance != null)
		{
			MonoSingleton<ReelWinCycler>.Instance.Clear();
		}
		slots.StartSpin();
		inFreeSpins |= slots.spinType == SlotMachine.SpinType.FREESPIN;
		NotificationCenter.DefaultCenter.PostNotification(this, "OnSpinStarted");
		// Two free-spin symbols make the reels spin longer, to the "spin longer" loop.
		bool longer = slots.CountSymbol(SlotMachine.SYMBOL_FREESPIN) == 2 && MonoSingleton<SlotsSounds>.Instance != null;
		if (longer)
		{
			MonoSingleton<SlotsSounds>.Instance.reels.PlaySpinLongerLoop();
		}
		StartCoroutine(FinishSpin(slots, longer ? spinTime * 2f : spinTime));
	}

	private IEnumerator FinishSpin(SlotMachine slots, float seconds)
	{
		yield return new WaitForSeconds(seconds);
		if (MonoSingleton<SlotsSounds>.Instance != null)
		{
			MonoSingleton<SlotsSounds>.Instance.reels.StopSpinLongerLoop();
		}
		decimal won = slots.EvaluateSpin();
		App.Player.AddCredits(won);
		App.Player.SaveState();
		if (MonoSingleton<ReelsManager>.Instance != null)
		{
			MonoSingleton<ReelsManager>.Instance.ShowSymbols();
		}
		ShowWins(slots);
		spinning = false;
		NotificationCenter.DefaultCenter.PostNotification(this, "OnSpinEnded");
		if (won > 0)
		{
			NotificationCenter.DefaultCenter.PostNotification(this, "OnPlayerWin");
		}
		FreeSpinUI freeSpinUI = MonoSingleton<FreeSpinUI>.Instance;
		if (slots.freespinsGained > 0 && freeSpinUI != null)
		{
			if (inFreeSpins)
			{
				freeSpinUI.freeSpinReachedBonusStar(slots.freespinsGained);
			}
			else if (!freeSpinUI.ShowingFreeSpinUI)
			{
				freeSpinUI.ShowFreeSpinWindow();
			}
		}
		if (inFreeSpins && freeSpinUI != null)
		{
			freeSpinUI.UpdateFreeSpinsText();
		}
		SlotMachine.SpinType next = slots.NextToken();
		if (next == SlotMachine.SpinType.RESPIN || (inFreeSpins && next == SlotMachine.SpinType.FREESPIN))
		{
			Invoke("PlayerPressSpinButton", nextSpinDelay);
		}
		else if (inFreeSpins)
		{
			inFreeSpins = false;
			if (freeSpinUI != null)
			{
				freeSpinUI.EndFreeSpin();
			}
		}
	}

	/// <summary>
	/// Each win goes to the cycler; its cells get win boxes in its line's colour, and the locked
	/// cells their locks.
	/// </summary>
	private void ShowWins(SlotMachine slots)
	{
		WinBoxes winBoxes = MonoSingleton<WinBoxes>.Instance;
		ReelWinCycler cycler = MonoSingleton<ReelWinCycler>.Instance;
		LinesManager lines = MonoSingleton<LinesManager>.Instance;
		if (winBoxes == null || cycler == null)
		{
			return;
		}
		foreach (ReelWinProperties win in slots.wins)
		{
			win.highlightColor = lines != null ? lines.GetLineColor(win.lineNumber) : Color.white;
			int index = cycler.AddWin(win);
			foreach (int[] cell in win.cells)
			{
				winBoxes.AddWinBox(cell[0], cell[1], win.lineNumber, win.highlightColor, true, win.lineNumber > 0 ? -1 : index);
			}
		}
		for (int reel = 0; reel < slots.numberOfReels; reel++)
		{
			for (int row = 0; row < slots.numberOfRows; row++)
			{
				if (slots.symbolsLocked[reel, row])
				{
					winBoxes.LockSymbol(reel, row, true, true);
				}
			}
		}
		cycler.StartCycling();
	}
}
