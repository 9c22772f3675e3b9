/*
 * Runs the slot game's free-spin and respin screens. Awake spawns the free-spin prefabs listed in
 * the current machine definition, or calls prefabsFromFolder.Init() when there is none, then
 * subscribes to spin notifications and fills any unset window fields from the spawned children. A
 * round runs in order: ShowFreeSpinWindow opens the start bar, OnStartFreeSpinPressed starts
 * spinning, UpdateFreeSpinsText refreshes the status bar, and EndFreeSpin routes to a results
 * screen that depends on the machine. OnSpinEnded reads the current and next spin token to show or
 * hide respin messages, locked-symbol indicators and spin controls per machine type. A window
 * field stays null when the loaded prefabs hold no such window.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Awake reads PrefabsFromFolder through GetComponent, so this attribute guarantees it exists.
/// </summary>
[RequireComponent(typeof(PrefabsFromFolder))]
public class FreeSpinUI : MonoSingleton<FreeSpinUI> {
    [ReadOnlyInInspector] public FreeSpinStartBar freeSpinStartBar;
    [ReadOnlyInInspector] public FreeSpinStatusBar freeSpinStatusBar;
    [ReadOnlyInInspector] public FreeSpinResults freeSpinResults;
    [ReadOnlyInInspector] public FreeSpinFlyingStarsPanel flyingStarParent;
    [ReadOnlyInInspector] public ChooseABonus chooseABonus;
    [ReadOnlyInInspector] public WinMessage additionalSpinsMessage;
    [ReadOnlyInInspector] public BonusStarsBar bonusStarsBar;
    [ReadOnlyInInspector] public FiveStarFillBar fiveStarsFillBar;
    [ReadOnlyInInspector] public AtlantisCityResults atlantisCityResults;
    [ReadOnlyInInspector] public BirthdayPartyChoiceSelection birthdayPartyChoice;
    [ReadOnlyInInspector] public RespinStreakMessage respinStreakMessage;
    [ReadOnlyInInspector] public FreeSpinLockedSymbolsIndicator respinLockedSymbolsIndicator;
    [ReadOnlyInInspector] public GoldenDragonUI goldenDragonUI;
    [ReadOnlyInInspector] public UIBattleArena battleArena;
    /// <summary>
    /// Set by ShowFreeSpinWindow and cleared only at the end of EndFreeSpinDelayed, after its wait.
    /// </summary>
    [ReadOnlyInInspector] public bool ShowingFreeSpinUI;

    /// <summary>
    /// Set only when ShowChoosePrize finds a battle arena; SubmitBattleArena clears it.
    /// </summary>
    [ReadOnlyInInspector] public bool isChoosingPrize;
    [ReadOnlyInInspector] public WildReSpinPopup wildReSpinPopup;
    private SlotsEngine slotsEngine;
    /// <summary>
    /// These as-casts are null unless the machine is that subclass; each is dereferenced only
    /// inside its own machine-type branch.
    /// </summary>
    private AtlantisSlotMachine atlantisMachine;
    private CasinoSlotMachine casinoMachine;
    private FreeSpinUIElement[] freeSpinUIElements;
    [HideInInspector] public CurrencyStatView playerCurrencyStatView;
    private PrefabsFromFolder prefabsFromFolder;

    /// <summary>
    /// Machines with a prize selection get a longer wait before the start bar opens: 2.5 s or 1.5 s
    /// instead of 0.2 s.
    /// </summary>
    public bool hasPrizeSelection => MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.Knight ||
                                     MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.Pyramid ||
                                     MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.AtlantisCity;


    /// <summary>
    /// Prefabs must be spawned before SetupFreeSpinWindows, because that method finds windows among
    /// this object's children.
    /// </summary>
    private void Awake() {
        prefabsFromFolder = GetComponent<PrefabsFromFolder>();

        if (MachineTypeDefinition.Current != null) {
            LoadFreeSpinUIFromMachineDefinition(MachineTypeDefinition.Current);
        }
        else {
            if (Application.isEditor) {
                Debug.LogError(
                    MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type.ToString() +
                    " MachineTypeDefinition not found, add one to Resources/prefabs/MachineTypeDefinitions when you get a chance! Falling back to creating all possible FreeSpinUIs...",
                    gameObject);
            }

            prefabsFromFolder.Init();
        }

        slotsEngine = MonoSingletonSelfGenerating<SlotsEngine>.Instance;
        atlantisMachine = slotsEngine.machine as AtlantisSlotMachine;
        casinoMachine = slotsEngine.machine as CasinoSlotMachine;
        // nameof keeps each subscribed name equal to its handler's name. Start subscribes other
        // objects to the same "OnSpinEnded" name as a literal.
        NotificationCenter.DefaultCenter.AddObserver(this, nameof(OnPlayerWin));
        NotificationCenter.DefaultCenter.AddObserver(this, nameof(OnSpinStarted));
        NotificationCenter.DefaultCenter.AddObserver(this, nameof(OnSpinEnded));
        // Window lookup runs only in play mode.
        if (Application.isPlaying) {
            SetupFreeSpinWindows();
        }
    }


    private void Start() {
        // Inside this branch the type test always passes, so the bar is always set active. If it
        // is still hidden, its nearest inactive ancestor is activated, and then the bar is set
        // active again.
        if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.FiveStar) {
            NGUITools.SetActiveSelf(fiveStarsFillBar.gameObject,
                MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.FiveStar);
            if (!fiveStarsFillBar.gameObject.activeInHierarchy) {
                // Only the nearest inactive ancestor is returned. Any higher inactive ancestor
                // stays inactive, so the bar can still be hidden afterwards.
                var parent = FindInactiveParent(fiveStarsFillBar.transform);
                if (parent) {
                    NGUITools.SetActive(parent.gameObject, true);
                }
            }

            NGUITools.SetActiveSelf(fiveStarsFillBar.gameObject,
                MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.FiveStar);
        }

        // The status bar starts hidden; SpinHUDSetActive(true) reveals it when free spins begin.
        if (freeSpinStatusBar) {
            NGUITools.SetActive(freeSpinStatusBar.gameObject, false);
        }

        if (freeSpinStatusBar) {
            // The status bar's locked-symbols component receives spin-end notifications itself,
            // not through this class.
            NotificationCenter.DefaultCenter.AddObserver(freeSpinStatusBar.freeSpinLockedSymbols, "OnSpinEnded");
        }

        if (respinLockedSymbolsIndicator) {
            NotificationCenter.DefaultCenter.AddObserver(respinLockedSymbolsIndicator, "OnSpinEnded");
        }

        if (respinLockedSymbolsIndicator) {
            NotificationCenter.DefaultCenter.AddObserver(respinLockedSymbolsIndicator, "OnSpinStarted");
        }

        // If no object has this tag, playerCurrencyStatView stays null and StartFreeSpin skips
        // holding the display value.
        var statObj = GameObject.FindGameObjectWithTag("PlayerCreditsStatView");
        if (statObj == null) {
            Debug.LogError(
                "Didn't find object with tag 'PlayerCreditsStatView', please tag the main player's currency stat view with this tag. Have a nice day.");
        }
        else {
            playerCurrencyStatView = statObj.GetComponent<CurrencyStatView>();
        }

        StartCoroutine(LateStart());
    }


    /// <summary>
    /// Waits one frame, then shows or hides each element by machine type.
    /// </summary>
    private IEnumerator LateStart() {
        yield return null;
        ShowUIElementsBaseOnMachineType();
    }


    private void OnDisable() {
        // Cancels every pending Invoke on this component: the delayed payout update, the start
        // sound and the choose-a-bonus window.
        CancelInvoke();
    }


    public void ShowChoosePrize() {
        // With no arena, nothing changes and isChoosingPrize stays false.
        if (battleArena != null) {
            isChoosingPrize = true;
            MonoSingleton<GameControlUI>.Instance.HideSpinControls();
            StartCoroutine(yieldBattleArena());
        }
        else {
            Debug.LogWarning("BattleArena is null for a " + LevelManager.CurrentLevel.machineType +
                             " reel set");
        }
    }


    public void ShowFreeSpinWindow() {
        ButtonAutoSpin.Instance.CancelAutoSpin();
        ShowingFreeSpinUI = true;
        MonoSingleton<GameControlUI>.Instance.HideSpinControls();
        if (hasPrizeSelection) {
            // For example, a Knight machine with a final credit payout of 100 waits 2.5 s; with 0
            // it waits 1.5 s.
            StartCoroutine(
                yieldFreeSpinWindow(slotsEngine.machine.finalCreditPayout > 0m ? 2.5f : 1.5f));
        }
        else {
            StartCoroutine(yieldFreeSpinWindow(0.2f));
        }

        // The 2x and 3x labels match the current multiplier before the start bar appears.
        RefreshStarsInBar();
        DailyGoalsManager.sendEvent(GoalType.Collect, 5,
            slotsEngine.machine.freespinsGained);
        MonoSingleton<GameControlUI>.Instance.TweenReelFrames(false);
        SoundManager.StopMusic();
    }


    private void StartFreeSpin() {
        // The long-spin loop stops even when the overlay check below returns early.
        MonoSingleton<SlotsSounds>.Instance.reels.StopSpinLongerLoop();
        // While the engine has an overlay, pressing start does nothing and the start bar stays
        // open.
        if (slotsEngine.HasState(SlotsEngine.State.OVERLAY)) {
            return;
        }

        freeSpinStartBar.CloseAnimation();
        if (playerCurrencyStatView) {
            playerCurrencyStatView.HoldDisplayValue(true);
        }

        if (freeSpinStatusBar) {
            // Coin stacks now fly to the status bar's coin destination instead of the usual
            // cash-out target.
            MonoSingleton<GameControlUI>.Instance.coinStacks.ChangeCashOutTarget(
                freeSpinStatusBar.freeSpinCoinDestination.transform, true);
        }

        SpinHUDSetActive(true);
        if (LevelManager.CurrentLevel != null && LevelManager.CurrentLevel.soundSet != null) {
            SoundManager.Play(LevelManager.CurrentLevel.soundSet.freeSpinsMusic, true);
        }

        // The spin starts at once; the HUD show tween from SpinHUDSetActive plays at the same
        // time.
        slotsEngine.PlayerPressSpinButton();
    }


    public void SubmitBattleArena() {
        isChoosingPrize = false;
    }


    private IEnumerator yieldFreeSpinWindow(float delay) {
        yield return new WaitForSeconds(delay);
        // After the delay, waits one more frame, then until the window manager has no queued and
        // no active windows, so the start bar never opens over another window.
        yield return null;
        while (
            OtherWindowsManager.Instance.DebugGetQueuedWindowsCount() > 0 ||
            OtherWindowsManager.Instance.DebugGetActiveWindowsCount() > 0) {
            yield return null;
        }

        if (freeSpinStartBar) {
            if (freeSpinStartBar.spinsStartLabel) {
                // The label shows the number of FREESPIN tokens the machine holds.
                freeSpinStartBar.spinsStartLabel.text = string.Format(
                    Localization.Localize("you_earned_x_bonus_spins"),
                    MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine
                        .GetTokenCount(SlotMachine.SpinType.FREESPIN));
            }

            OtherWindowsManager.Instance.ShowWindow(freeSpinStartBar.gameObject);
        }
        else {
            Debug.LogError("No Free Spin Start Bar... Add it to the " +
                           MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type +
                           " MachineTypeDefinition.");
        }

        // This is posted and the start sound is scheduled even when the start bar is missing.
        NotificationCenter.DefaultCenter.PostNotification(null, "OnFreeSpinsStart");
        Invoke(nameof(PlayFreeSpinSoundDelayed), 0.2f);
    }


    private IEnumerator yieldBattleArena() {
        // Uses a fixed 0.5 s wait, then waits for the same empty window queue as the start bar.
        yield return new WaitForSeconds(0.5f);
        while (
            OtherWindowsManager.Instance.DebugGetQueuedWindowsCount() > 0 ||
            OtherWindowsManager.Instance.DebugGetActiveWindowsCount() > 0) {
            yield return null;
        }

        NGUITools.SetActive(battleArena.gameObject, true);
    }


    public void UpdateFreeSpinsText() {
        // With coin stacks hidden, the payout label updates 1.75 s later. CancelInvoke first drops
        // any earlier pending update, but it also drops the start sound and the choose-a-bonus
        // window. With coin stacks shown, the label updates at once.
        if (MonoSingleton<GameControlUI>.Instance.showCoinStacks == GameControlUI.ShowCoinStacks.NONE) {
            CancelInvoke();
            Invoke(nameof(UpdateFreeSpinsPayout), 1.75f);
        }
        else {
            UpdateFreeSpinsPayout();
        }

        // The remaining count always updates at once.
        UpdateFreeSpinsRemaining();
    }


    public void UpdateFreeSpinsRemaining() {
        // While the machine is nudging, the remaining count is not refreshed.
        if (slotsEngine.machine.nudging) {
            return;
        }

        if (freeSpinStatusBar) {
            // Shows the FREESPIN token count as a plain integer.
            freeSpinStatusBar.spinsRemainingLabel.text = MonoSingletonSelfGenerating<SlotsEngine>.Instance
                .machine
                .GetTokenCount(SlotMachine.SpinType.FREESPIN).ToString();
        }
    }


    public void UpdateFreeSpinsPayout() {
        if (freeSpinStatusBar) {
            freeSpinStatusBar.spinsTotalWonLabel.SetText(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine
                .totalFreespinPayout);
        }
    }


    public void SpinHUDSetActive(bool isActive) {
        StartCoroutine(yieldSpinUISetActive(isActive));
    }


    /// <summary>
    /// Needs freeSpinStatusBar and bonusStarsBar to be set. The tween plays in the direction
    /// opposite to isActive, so its forward direction hides the HUD. When hiding, the bar is
    /// deactivated only after the tween's duration plus delay.
    /// </summary>
    private IEnumerator yieldSpinUISetActive(bool isActive) {
        if (isActive) {
            NGUITools.SetActive(freeSpinStatusBar.gameObject, true);
            bonusStarsBar.ResetVisibleStars();
        }

        freeSpinStatusBar.spinHUDTween.Play(!isActive);
        yield return new WaitForSeconds(freeSpinStatusBar.spinHUDTween.duration +
                                        freeSpinStatusBar.spinHUDTween.delay);
        if (!isActive) {
            NGUITools.SetActive(freeSpinStatusBar.gameObject, false);
        }
    }


    private void ShowUIElementsBaseOnMachineType() {
        // Includes inactive children. An element is shown only when its list contains the current
        // machine type; all others are hidden.
        freeSpinUIElements = GetComponentsInChildren<FreeSpinUIElement>(true);
        foreach (var item in freeSpinUIElements) {
            NGUITools.SetActiveSelf(item.gameObject,
                item.machineType.Contains(slotsEngine.machine.type));
        }
    }


    public void EndFreeSpin() {
        StartCoroutine(EndFreeSpinDelayed());
    }


    private IEnumerator EndFreeSpinDelayed() {
        // The overlay lasts 3.2 s when the round paid credits and 0.2 s otherwise. During that
        // time StartFreeSpin's overlay check returns early.
        MonoSingletonSelfGenerating<SlotsEngine>.Instance.AddOverlay();
        if (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.finalCreditPayout > 0m) {
            yield return new WaitForSeconds(3.2f);
        }
        else {
            yield return new WaitForSeconds(0.2f);
        }

        MonoSingletonSelfGenerating<SlotsEngine>.Instance.RemoveOverlay();
        // A result of -1 means the level has no sound connection; the music then stops if the
        // level has a sound set.
        if (SoundManager.SoundConnectionsContainsThisLevel(LevelManager.CurrentLevel.levelName) != -1) {
            SoundManager.PlayConnection(LevelManager.CurrentLevel.levelName);
        }
        else if (LevelManager.CurrentLevel != null && LevelManager.CurrentLevel.soundSet != null) {
            SoundManager.StopMusic();
        }

        NotificationCenter.DefaultCenter.PostNotification(null, "OnFreeSpinsEnd");
        // FiveStar opens choose-a-bonus 0.1 s later and hides the top bar. Atlantis shows its own
        // results. Only the default path goes through SpinResults, which hides the status HUD.
        if (LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.FiveStar) {
            Invoke(nameof(StartChooseABonus), 0.1f);
            // This hard cast throws if the level says FiveStar but the machine is not a
            // FiveStarSlotMachine.
            var fiveStar = (FiveStarSlotMachine)MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine;
            freeSpinStatusBar.spinsTotalWonLabel.SetText(fiveStar.totalFreespinPayout);
            MonoSingleton<GameControlUI>.Instance.HideTopBar();
        }
        else if (LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.AtlantisCity) {
            ShowAtlantisResults();
        }
        else {
            SpinResults();
        }

        ShowingFreeSpinUI = false;
    }


    public void SpinResults() {
        // Zero means no amount was given, so the machine's total free-spin payout is used.
        SpinResults(0m);
    }


    public void SpinResults(decimal winnings) {
        // A real win of zero also falls back to totalFreespinPayout.
        if (winnings == 0m) {
            winnings = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.totalFreespinPayout;
        }

        MonoSingleton<GameControlUI>.Instance.ShowTopBar();
        if (freeSpinResults) {
            var text = string.Format(Localization.Localize("you_won_XXX_credits"),
                winnings.ToString(Game.numberFormatInt));
            // Pits levels use the bonus-worded string in place of the default.
            if (LevelManager.CurrentLevel.machineType == SlotMachine.MachineType.Pits) {
                text = string.Format(Localization.Localize("you_won_XXX_credits_bonus"),
                    winnings.ToString(Game.numberFormatInt));
            }

            freeSpinResults.spinsResultsLabel.text = text;
            NGUITools.SetActive(freeSpinResults.gameObject, true);
        }
        else {
            Debug.LogError("No Free Spin Results Bar... Add it to the " +
                           MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type +
                           " MachineTypeDefinition.");
        }

        // The HUD hides and the control UI finishes results even when the results bar is missing.
        SpinHUDSetActive(false);
        MonoSingleton<GameControlUI>.Instance.FinishSpinResults();
    }


    private void ShowAtlantisResults() {
        // This overlay is added here but not removed by this method.
        MonoSingletonSelfGenerating<SlotsEngine>.Instance.AddOverlay();
        NGUITools.SetActive(atlantisCityResults.gameObject, true);
        // The bonus symbol count and the extra bonus value both come from the Atlantis machine
        // cast made in Awake.
        atlantisCityResults.atlantasTotalBonusCount.text =
            atlantisMachine.totalFreespinBonusSymbols.ToString();
        atlantisCityResults.atlantasTotalBonusValue.text =
            atlantisMachine.finalFreespinExtraBonus.ToString(Game.numberFormatInt);
    }


    private void ResultsUISetActive(bool isActive) {
        NGUITools.SetActive(freeSpinResults.gameObject, isActive);
        // The continue button is re-enabled on every call, whether showing or hiding.
        freeSpinResults.continueButton.isEnabled = true;
    }


    public void OnStartFreeSpinPressed() {
        StartFreeSpin();
    }


    public void ShowBirthdayPartyChoice() {
        birthdayPartyChoice.Show();
    }


    public void Spin2xLabelSetActive(bool isActive) {
        if (freeSpinStatusBar && freeSpinStatusBar.freeSpin2XLabel) {
            NGUITools.SetActive(freeSpinStatusBar.freeSpin2XLabel.transform.parent.gameObject, isActive);
        }
    }


    public void Spin3xLabelSetActive(bool isActive) {
        if (freeSpinStatusBar && freeSpinStatusBar.freeSpin3XLabel) {
            NGUITools.SetActive(freeSpinStatusBar.freeSpin3XLabel.transform.parent.gameObject, isActive);
        }
    }


    /// <summary>
    /// For example, num 3 shows "+3"; with no argument it shows "+1".
    /// </summary>
    public void freeSpinReachedBonusStar(int num = 1) {
        if (additionalSpinsMessage) {
            additionalSpinsMessage.ShowMessage("+" + num);
        }
        else {
            Debug.LogError("No additionalSpinsMessage loaded in machine type " + slotsEngine.machine.type);
        }
    }


    public void RefreshStarsInBar() {
        // A multiplier of 2 shows only the 2x label; 3 or more shows both labels; below 2 shows
        // neither.
        MonoSingleton<FreeSpinUI>.Instance.Spin2xLabelSetActive(
            MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.creditWinningsMult >= 2m);
        MonoSingleton<FreeSpinUI>.Instance.Spin3xLabelSetActive(
            MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.creditWinningsMult >= 3m);
    }


    private void StartChooseABonus() {
        OtherWindowsManager.Instance.ShowWindow(chooseABonus.gameObject, 63);
    }


    private void PlayFreeSpinSoundDelayed() {
        MonoSingleton<SlotsSounds>.Instance.PlaySound(MonoSingleton<SlotsSounds>.Instance.rewards.freeSpinsStartSound,
            "UI");
    }


    /// <summary>
    /// Subscribed in Awake but does nothing.
    /// </summary>
    public void OnPlayerWin(Notification notification) {
    }


    public void OnSpinStarted(Notification notification) {
        // Only Starburst respins show the wild respin popup effect.
        if (slotsEngine.machine.type == SlotMachine.MachineType.Starburst &&
            slotsEngine.machine.spinType == SlotMachine.SpinType.RESPIN) {
            wildReSpinPopup.showEffect();
        }
    }


    /// <summary>
    /// Each machine-type block is independent, and only the block matching the current machine
    /// runs.
    /// </summary>
    public void OnSpinEnded(Notification notification) {
        if (slotsEngine.machine.type == SlotMachine.MachineType.Casino) {
            // A streak of 1 is the first win of a streak. It hides the spin controls, fades the
            // status bar panel to alpha 0 and shows the casino streak message.
            if (casinoMachine.winningStreak == 1) {
                MonoSingleton<GameControlUI>.Instance.HideSpinControls();
                freeSpinStatusBar.GetComponent<UIPanel>().alpha = 0;
                respinStreakMessage.SetCasinoMessage();
                respinStreakMessage.Show();
                respinStreakMessage.PlayIntialLockedParticle();
            }

            // The streak ends only if the message is still showing. Spin controls return only when
            // the next spin is neither a respin nor a free spin.
            if (casinoMachine.winningStreak == 0 &&
                respinStreakMessage.gameObject.activeSelf) {
                respinStreakMessage.Hide();
                freeSpinStatusBar.GetComponent<UIPanel>().alpha = 1;
                if (slotsEngine.machine.NextToken() != SlotMachine.SpinType.RESPIN &&
                    slotsEngine.machine.NextToken() != SlotMachine.SpinType.FREESPIN) {
                    MonoSingleton<GameControlUI>.Instance.ShowSpinControls();
                }
            }
        }

        if (slotsEngine.machine.type == SlotMachine.MachineType.Plato) {
            // Entering respins means the next token is RESPIN and the current spin is not. Leaving
            // means the reverse, below.
            if (slotsEngine.machine.NextToken() == SlotMachine.SpinType.RESPIN &&
                slotsEngine.machine.spinType != SlotMachine.SpinType.RESPIN) {
                MonoSingleton<GameControlUI>.Instance.HideSpinControls();
                respinLockedSymbolsIndicator.Show(false, false);
                respinLockedSymbolsIndicator.RefreshLocked();
            }

            if (slotsEngine.machine.spinType == SlotMachine.SpinType.RESPIN &&
                slotsEngine.machine.NextToken() != SlotMachine.SpinType.RESPIN) {
                MonoSingleton<GameControlUI>.Instance.ShowSpinControls();
                respinLockedSymbolsIndicator.Hide();
            }

            // This hard cast assumes a Plato machine is always a PlatoSlotMachine.
            int respinFeatureSpins = ((PlatoSlotMachine)slotsEngine.machine).respinFeatureSpins;
            // Before a free spin, remaining respin feature spins show the indicator with both
            // flags true; with none left it hides and resets its counter. Otherwise it hides once
            // no feature spins remain.
            if (slotsEngine.machine.NextToken() == SlotMachine.SpinType.FREESPIN)
            {
                if (respinFeatureSpins > 0) {
                    respinLockedSymbolsIndicator.Show(true, true);
                    respinLockedSymbolsIndicator.RefreshLocked();
                }
                else {
                    respinLockedSymbolsIndicator.Hide();
                    respinLockedSymbolsIndicator.undoSimpleCounter();
                }
            }
            else if (respinFeatureSpins < 1) {
                respinLockedSymbolsIndicator.Hide();
            }
        }

        if (slotsEngine.machine.type == SlotMachine.MachineType.Pits) {
            if (slotsEngine.machine.NextToken() == SlotMachine.SpinType.RESPIN &&
                slotsEngine.machine.spinType != SlotMachine.SpinType.RESPIN) {
                MonoSingleton<GameControlUI>.Instance.HideSpinControls();
                respinStreakMessage.SetPitsMessage();
                respinStreakMessage.Show();
                respinStreakMessage.PlayIntialLockedParticle();
            }

            if (slotsEngine.machine.spinType == SlotMachine.SpinType.RESPIN &&
                slotsEngine.machine.NextToken() != SlotMachine.SpinType.RESPIN) {
                respinStreakMessage.Hide();
                MonoSingleton<GameControlUI>.Instance.ShowSpinControls();
            }
        }

        if (slotsEngine.machine.type == SlotMachine.MachineType.Starburst &&
            slotsEngine.machine.spinType == SlotMachine.SpinType.FREESPIN) {
            // Counts the true entries; for example, [false, true, false] gives 1, so the sparkling
            // reel border plays. All false stops it.
            var reel = ((StarburstSlotMachine)slotsEngine.machine).reelsExpandingAndLocking;
            var reelExpandCount = 0;
            for (int reelExpandIndex = 0; reelExpandIndex < reel.Length; reelExpandIndex++) {
                if (reel[reelExpandIndex]) {
                    reelExpandCount++;
                }
            }

            if (reelExpandCount > 0) {
                MonoSingleton<ReelsManager>.Instance.reelFX.Play<ReelFX.ReelFXTypeSparklingReelBorder>();
            }
            else {
                MonoSingleton<ReelsManager>.Instance.reelFX.Stop<ReelFX.ReelFXTypeSparklingReelBorder>();
            }
        }

        if (slotsEngine.machine.type == SlotMachine.MachineType.FlamingPhoenix) {
            // Works like Plato's respin entry and exit. The indicator shows without the
            // symbol-count panel, and on exit its counter is also reset.
            if (slotsEngine.machine.NextToken() == SlotMachine.SpinType.RESPIN &&
                slotsEngine.machine.spinType != SlotMachine.SpinType.RESPIN) {
                MonoSingleton<GameControlUI>.Instance.HideSpinControls();
                respinLockedSymbolsIndicator.Show(loadDefaultEntitiesLater: true, showNumberOfSymbolsPanel: false);
                respinLockedSymbolsIndicator.RefreshLocked();
            }

            if (slotsEngine.machine.spinType == SlotMachine.SpinType.RESPIN &&
                slotsEngine.machine.NextToken() != SlotMachine.SpinType.RESPIN) {
                MonoSingleton<GameControlUI>.Instance.ShowSpinControls();
                respinLockedSymbolsIndicator.Hide();
                respinLockedSymbolsIndicator.undoSimpleCounter();
            }
        }
    }

    /// <summary>
    /// Searches inactive children too and returns the last match in GetComponentsInChildren order,
    /// or null if none exists. When several copies exist, the last one wins.
    /// </summary>
    private T GetFreeSpinWindow<T>() where T : Component {
        var components = gameObject.GetComponentsInChildren(typeof(T), true);
        if (components.Length > 0) {
            return components[components.Length - 1] as T;
        }

        return null;
    }

    public void LoadFreeSpinUIFromMachineDefinition(MachineTypeDefinition currentMachine) {
        foreach (var prefab in currentMachine.freeSpinUIPrefabs) {
            // Each prefab is spawned as a child of this object and then reported to
            // PrefabsFromFolder along with its source prefab.
            var go = NGUITools.AddChild(gameObject, prefab);
            prefabsFromFolder.OnLoadedAsset(go, prefab);
        }
    }

    /// <summary>
    /// Fills only fields that are still null or point to a destroyed object, so values set in the
    /// inspector are kept. Fields with no match stay null.
    /// </summary>
    public void SetupFreeSpinWindows()
    {
        if (!freeSpinStartBar)
        {
            freeSpinStartBar = GetFreeSpinWindow<FreeSpinStartBar>();
        }

        if (!freeSpinStatusBar)
        {
            freeSpinStatusBar = GetFreeSpinWindow<FreeSpinStatusBar>();
        }

        if (!freeSpinResults)
        {
            freeSpinResults = GetFreeSpinWindow<FreeSpinResults>();
        }

        if (!birthdayPartyChoice)
        {
            birthdayPartyChoice = GetFreeSpinWindow<BirthdayPartyChoiceSelection>();
        }

        if (!chooseABonus)
        {
            chooseABonus = GetFreeSpinWindow<ChooseABonus>();
        }

        if (!additionalSpinsMessage)
        {
            additionalSpinsMessage = GetFreeSpinWindow<WinMessage>();
        }

        if (!bonusStarsBar)
        {
            bonusStarsBar = GetFreeSpinWindow<BonusStarsBar>();
        }

        if (!fiveStarsFillBar)
        {
            fiveStarsFillBar = GetFreeSpinWindow<FiveStarFillBar>();
        }

        if (!atlantisCityResults)
        {
            atlantisCityResults = GetFreeSpinWindow<AtlantisCityResults>();
        }

        if (!flyingStarParent)
        {
            flyingStarParent = GetFreeSpinWindow<FreeSpinFlyingStarsPanel>();
        }

        if (!respinStreakMessage)
        {
            respinStreakMessage = GetFreeSpinWindow<RespinStreakMessage>();
        }

        if (!respinLockedSymbolsIndicator)
        {
            respinLockedSymbolsIndicator = GetFreeSpinWindow<FreeSpinLockedSymbolsIndicator>();
        }

        if (!battleArena)
        {
            battleArena = GetFreeSpinWindow<UIBattleArena>();
        }

        if (!goldenDragonUI)
        {
            goldenDragonUI = GetFreeSpinWindow<GoldenDragonUI>();
        }

        if (!wildReSpinPopup)
        {
            wildReSpinPopup = GetFreeSpinWindow<WildReSpinPopup>();
        }
    }

    /// <summary>
    /// Walks up the parents recursively and returns the first one whose own active flag is off.
    /// Returns null at the root.
    /// </summary>
    private Transform FindInactiveParent(Transform t)
    {
        if (t.parent && !t.parent.gameObject.activeSelf)
        {
            return t.parent;
        }

        if (t.parent == null)
        {
            return null;
        }

        return FindInactiveParent(t.parent);
    }
}
