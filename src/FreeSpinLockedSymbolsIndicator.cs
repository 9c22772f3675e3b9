using UnityEngine;

/// <summary>
/// Shows how many symbols are locked (Plato, Flaming Phoenix) and counts the respins played.
/// While shown it hears OnSpinStarted and OnSpinEnded.
/// </summary>
public class FreeSpinLockedSymbolsIndicator : MonoBehaviour
{
	public UILabel lockedLabel;
	public UILabel counterLabel;
	public GameObject numberOfSymbolsPanel;
	public int simpleCounter;
	private bool refreshWhenSpinEnds;

	/// <summary>
	/// loadDefaultEntitiesLater counts the locked symbols when the next spin ends rather than now.
	/// </summary>
	public void Show(bool loadDefaultEntitiesLater, bool showNumberOfSymbolsPanel)
	{
		NGUITools.SetActive(gameObject, true);
		NGUITools.SetActive(numberOfSymbolsPanel, showNumberOfSymbolsPanel);
		refreshWhenSpinEnds = loadDefaultEntitiesLater;
		if (!loadDefaultEntitiesLater)
		{
			RefreshLocked();
		}
	}

	public void Hide()
	{
		NGUITools.SetActive(gameObject, false);
	}

	public void RefreshLocked()
	{
		bool[,] locked = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.symbolsLocked;
		int count = 0;
		foreach (bool cell in locked)
		{
			count += cell ? 1 : 0;
		}
		lockedLabel.text = count.ToString();
		refreshWhenSpinEnds = false;
	}

	public void undoSimpleCounter()
	{
		simpleCounter = 0;
		counterLabel.text = "0";
	}

	public void OnSpinStarted(Notification notification)
	{
		if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.spinType == SlotMachine.SpinType.RESPIN)
		{
			simpleCounter++;
			counterLabel.text = simpleCounter.ToString();
		}
	}

	public void OnSpinEnded(Notification notification)
	{
		if (refreshWhenSpinEnds)
		{
			RefreshLocked();
		}
	}
}
