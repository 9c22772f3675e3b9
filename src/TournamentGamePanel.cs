/*
 * Shows one tournament's name, prize pool, player count and a live countdown, plus a row of launch
 * buttons for its machines, and lets the player widen or narrow a gold background panel.
 * SetUpPanel fills the labels, filters the machine list and sets hasInitialized; after that, each
 * UpdateLogic tick from the FrameSkipper base redraws the countdown. The plus and minus buttons
 * are hooked on enable and unhooked on disable. They tween tweenProgress through the Go library:
 * each update rescales the panel, moves the arrows and stretches the grid cells in step, and the
 * end of the tween snaps all three to the limits and swaps which button is visible. LaunchMachine
 * either starts a machine from the start scene or drives the level manager's transition to it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class TournamentGamePanel : FrameSkipper
{
	public UILabel tournamentLabel;

	public UILabel prizePoolLabel;

	public UILabel playersLabel;

	public UILabel timeLeftLabel;

	public UIGrid gameGrid;

	public UISprite goldPanel;

	public GameObject arrowGroup;

	public GameObject plusButton;

	public GameObject minusButton;

	/// <summary>
	/// x is the grid cell width when the panel is collapsed (minus) and y when it is expanded
	/// (plus); both stay zero unless set in the inspector.
	/// </summary>
	public Vector2 gridWidthLimits = Vector2.zero;

	/// <summary>
	/// x and y are the gold panel's horizontal scale, and also the arrow group's x position, at the
	/// collapsed and expanded ends.
	/// </summary>
	public Vector2 bgWidthLimits = Vector2.zero;

	public LaunchTournamentButton[] logoObjects = new LaunchTournamentButton[0];

	/// <summary>
	/// End time of the tournament; CalculateTime subtracts DateTime.Now from it, so it is compared
	/// as local time.
	/// </summary>
	private DateTime timeStamp;

	/// <summary>
	/// Stays false until SetUpPanel runs, so UpdateLogic does not draw a countdown from the default
	/// DateTime.
	/// </summary>
	private bool hasInitialized;

	private string tournamentName = string.Empty;

	private void Start()
	{
		// Each button gets this panel and its slot index once, in Start.
		for (int i = 0; i < logoObjects.Length; i++)
		{
			logoObjects[i].init(this, i);
		}
	}

	private void OnEnable()
	{
		Register();
	}

	private void OnDisable()
	{
		Unregister();
	}

	protected override void UpdateLogic()
	{
		if (hasInitialized)
		{
			CalculateTime();
		}
	}

	private void Register()
	{
		// Subscribed in OnEnable and removed in OnDisable, so repeated enables do not stack
		// duplicate handlers.
		UIEventListener.Get(plusButton).onClick += PlusButton;
		UIEventListener.Get(minusButton).onClick += MinusButton;
	}

	private void Unregister()
	{
		UIEventListener.Get(plusButton).onClick -= PlusButton;
		UIEventListener.Get(minusButton).onClick -= MinusButton;
	}

	public void SetUpPanel(string tourneyName, decimal prizePool, int players, DateTime timeLeft, List<string> machineList)
	{
		tournamentLabel.text = tourneyName;
		tournamentName = tourneyName;
		prizePoolLabel.text = prizePool.ToString(Game.numberFormatInt);
		playersLabel.text = players.ToString();
		timeStamp = timeLeft;
		// The machine list is enumerated here, so it must not be null.
		SetActiveGameList(machineList);
		hasInitialized = true;
	}

	private void SetActiveGameList(List<string> machineList)
	{
		List<string> list = new List<string>();
		// Only machines that LevelManager reports as truly available keep a slot, in their
		// original order.
		foreach (string machine in machineList)
		{
			if (LevelManager.IsMachineTrulyAvailable(machine))
			{
				list.Add(machine);
			}
		}
		// Slots fill in order and the rest are hidden: with 5 buttons and 3 available machines,
		// buttons 0–2 show and 3–4 hide. Machines beyond the button count get no slot.
		for (int i = 0; i < logoObjects.Length; i++)
		{
			if (i < list.Count)
			{
				logoObjects[i].setLevel(list[i]);
				NGUITools.SetActive(logoObjects[i].gameObject, true);
			}
			else
			{
				NGUITools.SetActive(logoObjects[i].gameObject, false);
			}
		}
		// Lays the grid out again after the visibility changes.
		gameGrid.Reposition(false);
	}

	private void CalculateTime()
	{
		TimeSpan timeSpan = timeStamp - DateTime.Now;
		// Shows Hours, not total hours, so 1 day 2 h 5 m 3 s left shows 2:05:03. Once the end time
		// has passed, a red 0:00:00 in NGUI colour markup is shown instead.
		timeLeftLabel.text = ((timeSpan.CompareTo(TimeSpan.Zero) >= 0) ? (timeSpan.Hours + ":" + timeSpan.Minutes.ToString("00") + ":" + timeSpan.Seconds.ToString("00")) : "[ff0000]0:00:00[-]");
	}

	private void TweenFloat(float start, float end, bool forward)
	{
		// Seeding tweenProgress from the current x scale makes an interrupted tween resume from
		// where the panel is now.
		tweenProgress = goldPanel.transform.localScale.x;
		// Go animates the property by name over one second with quad-out easing, so the string
		// must match the tweenProgress property.
		GoTweenConfig config = new GoTweenConfig().floatProp("tweenProgress", end, false).setEaseType(GoEaseType.QuadOut).onUpdate(delegate
		{
			ScaleGoldPanelUI(tweenProgress);
		}).onComplete(delegate
		{
			OnTweenFloatComplete(forward);
		});
		Go.to(this, 1f, config);
	}

	/// <summary>
	/// Public because the tween library writes it by name; during a tween it holds the current gold
	/// panel x scale.
	/// </summary>
	public float tweenProgress { get; set; }

	private void ScaleGoldPanelUI(float progress)
    {
		// Normalised progress between bgWidthLimits: with limits (100, 300) and progress 200, ratio
		// is 0.5. Equal limits would divide by zero.
		float ratio = (progress - bgWidthLimits.x) / (bgWidthLimits.y - bgWidthLimits.x);
		goldPanel.transform.localScale = new Vector3(progress, goldPanel.transform.localScale.y, goldPanel.transform.localScale.z);
		// The arrows' x position uses the same value as the panel scale, so both move together.
		arrowGroup.transform.localPosition = new Vector3(progress, 0f, 0f);
		// Cell width is interpolated the same way: with gridWidthLimits (80, 120) and ratio 0.5,
		// cellWidth is 100.
		float cellWidth = (gridWidthLimits.y - gridWidthLimits.x) * ratio + gridWidthLimits.x;
		gameGrid.cellWidth = cellWidth;
		gameGrid.Reposition(false);
	}

	private void OnTweenFloatComplete(bool forward)
	{
		NGUITools.SetActive(minusButton, forward);
		NGUITools.SetActive(plusButton, !forward);
		// Snaps to the exact limit so easing leaves no residue. forward means expanded, so only
		// the minus button is shown.
		goldPanel.transform.localScale = new Vector3((!forward) ? bgWidthLimits.x : bgWidthLimits.y, goldPanel.transform.localScale.y, goldPanel.transform.localScale.z);
		arrowGroup.transform.localPosition = new Vector3((!forward) ? bgWidthLimits.x : bgWidthLimits.y, 0f, 0f);
		gameGrid.cellWidth = ((!forward) ? gridWidthLimits.x : gridWidthLimits.y);
		gameGrid.Reposition(false);
	}

	private void MinusButton(GameObject sender)
	{
		// Width tweens target this panel component, so a running one is stopped first.
		Go.killAllTweensWithTarget(this);
		TweenFloat(goldPanel.transform.localScale.x, bgWidthLimits.x, false);
	}

	private void PlusButton(GameObject sender)
	{
		Go.killAllTweensWithTarget(this);
		// Mirrors MinusButton, but toward the expanded limit.
		TweenFloat(goldPanel.transform.localScale.x, bgWidthLimits.y, true);
	}

	public void LaunchMachine(string machineName)
	{
		// From the start scene, the machine is launched through MachineStateManager and the level
		// manager path below is skipped.
		if (Game.currentScene == SceneEnum.START)
		{
			MachineStateManager.LaunchBYOCMachine(machineName);
			return;
		}

		LevelManager levelManager = LevelManager.Instance;

		// A null LevelManager means the game scene was opened directly; the launch is abandoned
		// with a logged error.
		if (levelManager == null)
		{
			Debug.LogError("Cannot switch machines when starting the game scene "
                + "in editor, start from the main menu first");
			return;
		}

		// The overlay goes up and the 1.5 s load delay is set before the level is chosen and the
		// transition starts. Camera switching, hiding the spin controls and the OnLevelLoadingSoon
		// notification follow.
		MonoSingletonSelfGenerating<SlotsEngine>.Instance.AddOverlay();
		levelManager.loadLevelDelay = 1.5f;
		levelManager.SetCurrentLevel(machineName, true);
		levelManager.StartTransitionToLevel();
		CameraManager.Instance.EnableCamerasExcept(CameraManager.Instance.CurrentlyActiveCamera, 0.3f, CameraManager.Instance.CurrentlyActiveGameObject);
		MonoSingleton<GameControlUI>.Instance.HideSpinControls();
		NotificationCenter.DefaultCenter.PostNotification(this, "OnLevelLoadingSoon", new Hashtable());
	}
}
