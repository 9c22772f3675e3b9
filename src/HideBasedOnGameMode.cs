/*
 * Hides its own game object once, at start, when the current level's slot machine type matches any
 * enabled rule, and never shows it again. Each flag is tested on its own against
 * LevelManager.CurrentLevel.machineType, so the enabled flags act as an OR: one match is enough to
 * hide the object.
 */
using UnityEngine;

public class HideBasedOnGameMode : MonoBehaviour 
{
	
	[Space(30)]
	[Space(10)]
	[Header("Use of this script is NOT RECOMMENDED")]
	[Header("try HideBasedOnReelSets instead")]
	
	public bool hideIfReelsOne;
	/// <summary>
	/// Defaults to true, so a newly added component hides the object on Tumble levels unless this
	/// flag is cleared.
	/// </summary>
	public bool hideIfTumbler = true;
	/// <summary>
	/// Enabling a flag together with its opposite hides the object on every level. Two Not flags
	/// for different types do the same: with hideIfNotKnight and hideIfNotPyramid, a Knight level
	/// is hidden by the Pyramid check.
	/// </summary>
	public bool hideIfNotTumbler;
	public bool hideIfStacked;
	public bool hideIfNotStacked;
	public bool hideIfBlazingReels;
	public bool hideIfNotBlazingReels;
	public bool hideIfFiveStar;
	public bool hideIfNotFiveStar;
	public bool hideIfKnight;
	public bool hideIfNotKnight;
	public bool hideIfPyramid;
	public bool hideIfNotPyramid;
	public bool hideIfStarburst;
	public bool hideIfNotStarburst;
	
	// Use this for initialization
	void Start () 
	{
		// ReelsOne has only a match rule; no flag hides the object on every type other than
		// ReelsOne.
		if (hideIfReelsOne && LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.ReelsOne)
		{
			// The later checks still run after a hide, but none of them reactivates the object, so
			// the result stays hidden.
			NGUITools.SetActive(gameObject, false);
		}
		
		if (hideIfTumbler && LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.Tumble)
		{
			NGUITools.SetActive(gameObject, false);
		}
		
		if (hideIfNotTumbler && LevelManager.CurrentLevel.machineType != SlotMachine.MachineType.Tumble)
		{
			NGUITools.SetActive(gameObject, false);
		}
		
		if (hideIfStacked && LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.Stacked)
		{
			NGUITools.SetActive(gameObject, false);
		}
		
		if (hideIfNotStacked && LevelManager.CurrentLevel.machineType != SlotMachine.MachineType.Stacked)
		{
			NGUITools.SetActive(gameObject, false);
		}
		
		if (hideIfBlazingReels && LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.BlazingSevens)
		{
			NGUITools.SetActive(gameObject, false);
		}
		
		if (hideIfNotBlazingReels && LevelManager.CurrentLevel.machineType != SlotMachine.MachineType.BlazingSevens)
		{
			NGUITools.SetActive(gameObject, false);
		}
		
		if (hideIfFiveStar && LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.FiveStar)
		{
			NGUITools.SetActive(gameObject, false);
		}
		
		if (hideIfNotFiveStar && LevelManager.CurrentLevel.machineType != SlotMachine.MachineType.FiveStar)
		{
			NGUITools.SetActive(gameObject, false);
		}
		
		if (hideIfKnight && LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.Knight)
		{
			NGUITools.SetActive(gameObject, false);
		}
		
		if (hideIfNotKnight && LevelManager.CurrentLevel.machineType != SlotMachine.MachineType.Knight)
		{
			NGUITools.SetActive(gameObject, false);
		}
		
		if (hideIfPyramid && LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.Pyramid)
		{
			NGUITools.SetActive(gameObject, false);
		}
		
		if (hideIfNotPyramid && LevelManager.CurrentLevel.machineType != SlotMachine.MachineType.Pyramid)
		{
			NGUITools.SetActive(gameObject, false);
		}
		
		if (hideIfStarburst && LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.Starburst)
		{
			NGUITools.SetActive(gameObject, false);
		}
		
		if (hideIfNotStarburst && LevelManager.CurrentLevel.machineType != SlotMachine.MachineType.Starburst)
		{
			NGUITools.SetActive(gameObject, false);
		}
	}
}
