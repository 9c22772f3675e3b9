using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Flashes the wins of the last spin in turn, cycleTime each. Each turn switches lineFlash (the
/// object with WinningLineColorChangeOnEnable) off and on, which tells the win boxes to recolour.
/// </summary>
public class ReelWinCycler : MonoSingleton<ReelWinCycler>
{
	public float cycleTime = 1.5f;
	public GameObject lineFlash;

	private readonly List<ReelWinProperties> wins = new List<ReelWinProperties>();
	private int current = -1;
	private float nextFlash = float.MaxValue;

	/// <summary>
	/// The win with that index, null for -1 or none.
	/// </summary>
	public ReelWinProperties GetReelWinPropertyByIndex(int index)
	{
		return index >= 0 && index < wins.Count ? wins[index] : null;
	}

	public ReelWinProperties GetCurrentFlashingWin
	{
		get { return GetReelWinPropertyByIndex(current); }
	}

	public int GetReelWinPropIndex(ReelWinProperties props)
	{
		return wins.IndexOf(props);
	}

	public int AddWin(ReelWinProperties win)
	{
		wins.Add(win);
		return wins.Count - 1;
	}

	public void Clear()
	{
		wins.Clear();
		current = -1;
		nextFlash = float.MaxValue;
	}

	/// <summary>
	/// The first win flashes once the boxes of all the wins have shown for cycleTime.
	/// </summary>
	public void StartCycling()
	{
		current = -1;
		nextFlash = wins.Count > 0 ? Time.time + cycleTime : float.MaxValue;
	}

	void Update()
	{
		if (wins.Count == 0 || Time.time < nextFlash)
		{
			return;
		}
		current = (current + 1) % wins.Count;
		nextFlash = Time.time + cycleTime;
		if (lineFlash != null)
		{
			lineFlash.SetActive(false);
			lineFlash.SetActive(true);
		}
	}
}
