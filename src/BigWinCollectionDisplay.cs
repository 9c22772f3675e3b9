using UnityEngine;

/// <summary>
/// The big-win collection of the last machine: its name, its biggest win and its six milestones,
/// the reached ones marked. While shown it redraws when the side bar refreshes.
/// </summary>
public class BigWinCollectionDisplay : MonoBehaviour
{
	public UILabel machineLabel;
	public UILabel bigWinLabel;
	public UILabel[] thresholdLabels = new UILabel[0];

	void OnEnable()
	{
		BigWinCollectionInGameSideBar.refresh += updateUI;
	}

	void OnDisable()
	{
		BigWinCollectionInGameSideBar.refresh -= updateUI;
	}

	public void setupUI()
	{
		updateUI();
	}

	public void updateUI()
	{
		string machine = BigWinCollectionsManager.lastMachineName;
		machineLabel.text = BigWinCollectionsManager.getPrettyNameForMachine(machine);
		bigWinLabel.text = BigWinCollectionsManager.getLastSavedBigWin(machine).ToString(Game.numberFormatInt);
		int reached = BigWinCollectionsManager.getClosestLevelFromAmount(machine, BigWinCollectionsManager.getLastSavedBigWin(machine));
		for (int i = 0; i < thresholdLabels.Length; i++)
		{
			thresholdLabels[i].text = (i <= reached ? "* " : "") + BigWinCollectionsManager.getMachineLevelAmount(machine, i).ToString(Game.numberFormatInt);
		}
	}
}
