/*
 * Builds and drives a grid of highlight boxes, one per reel position, that mark winning symbols.
 * It also manages the reel-darkening tween and the flying particles that travel from a box to a
 * target. CreateWinBoxes must run before any grid call, because it sizes reelWinBoxes from the
 * machine's reel and row counts, hooks up the darkener and creates each box's top symbol. Wins
 * come in through AddWinBox, which either highlights at once or staggers the highlight per reel in
 * a coroutine; any highlight that is not a pre-highlight darkens the reels until Undarken or
 * HideAll lifts it. Flying effects spawn under a parent taken lazily from FreeSpinUI and schedule
 * UpdateFreeSpinsText calls timed to their flight.
 */
using UnityEngine;
using System.Collections;

// Handles the boxes around winning combinations and the little lines that follow the lines
public class WinBoxes : MonoSingleton<WinBoxes> 
{	
	/// <summary>
	/// Only SetupReelDarkener assigns this, from the darkener's parent. Because the field is
	/// non-serialized, it stays null until that method runs.
	/// </summary>
	[System.NonSerialized]
	public UITweener darkenBG; //This is a Tween Alpha used to darken the reels when showing a win
	
	/// <summary>
	/// Lets DarkenReels and Undarken play the tween only when the state actually changes, so
	/// repeated calls don't restart it.
	/// </summary>
	private bool darkened = false; 
		
	/// <summary>
	/// Indexed [reel, row]: dimension 0 counts reels and dimension 1 counts rows. It is allocated
	/// only in CreateWinBoxes, so every grid accessor depends on that call.
	/// </summary>
	private WinBoxHighlighter[,] reelWinBoxes;
	
	[SerializeField]
	[Tooltip("The actual 'box highlight' effect prefab. One is instantiated on each symbol on start and displayed when it is a winning symbol")]
	private WinBoxHighlighter winBoxPrefab; // A Reference to a highlight box Plane that hovers over winning symbols on the real, is enabled when a symbol is a winner
	
	[Tooltip("The parent transform where all WinBoxes are created under, should be an NGUI panel or be under an NGUI panel")]
	public Transform winBoxesRoot;
	
	[Tooltip("The 'top symbol' prefab, this is the top-most symbol drawn over the winbox when it;s highlighted, it is the animated 'pop out' symbol effect you see on a win and when showing winning lines")]
	public ReelSymbol topSymbolPrefab;	// top symbol prefab
	
	[Tooltip("The 'top symbol' prefab, this is the top-most symbol drawn over the winbox when it;s highlighted, it is the animated 'pop out' symbol effect you see on a win and when showing winning lines")]
	public Transform topSymbolRoot; // the top symbol is the symbol highlighted with the pop out effect when there's a winline
	
	//Flying Star FX
	[SerializeField]
	private GameObject flyingStarPrefab;
	
	[SerializeField]
	private Transform flyingStarParent;
	/// <summary>
	/// When the inspector field is empty, reads the parent from FreeSpinUI and stores it back in
	/// the field, so the lookup happens once.
	/// </summary>
	private GameObject FlyingStarParentObject
	{
		get
		{
			if(flyingStarParent == null && FreeSpinUI.Instance != null)
			{
				flyingStarParent = FreeSpinUI.Instance.flyingStarParent.transform;
			}
			
			return flyingStarParent.gameObject;
		}
	}
	
	/**
	 * The middle point which flying effects will swoop through, on their way to the destination,
	 * usually placed in the middle of the screen
	 */
	[Tooltip("The middle point which flying effects will swoop through, on their way to the destination, usually placed in the middle of the screen")]
	[SerializeField]
	private Transform flyingStarMidPoint;
	/// <summary>
	/// Same lazy pattern as the star parent: it falls back to FreeSpinUI's midpoint and caches it.
	/// </summary>
	private Transform FlyingStarMidPoint
	{
		get
		{
			if(flyingStarMidPoint == null && FreeSpinUI.Instance != null)
			{
				flyingStarMidPoint = FreeSpinUI.Instance.flyingStarParent.flyingStarMidPoint.transform;
			}
			
			return flyingStarMidPoint;
		}
	}
	
	//PowerUp FX
	[SerializeField]
	private GameObject flyingPowerUpPrefab;
	/// <summary>
	/// Found by tag in Awake. If no object has the tag, this stays null and AddWinBoxLightning just
	/// skips the backdrop.
	/// </summary>
	private GameObject powerUpWinBox;
	/// <summary>
	/// CreateWinBoxes replaces y in this field with aspectRatio * y + 8. With the default 182 and
	/// an aspect ratio of 1, boxes end up 182 wide and 190 tall.
	/// </summary>
	[SerializeField]
	[Tooltip("Scale of winboxes")]
	private Vector3 winBoxScale = new Vector3(182,182,182);
	
	/**
	 * The symbol win highlight speed, from left to right. The larger the number the slower the effect will be.
	 */
	[Tooltip("The symbol win highlight speed, from left to right. The larger the number the slower the effect will be.")]
	[SerializeField]
	private float highlightDelay = 0.05f;
	
	/// <summary>
	/// Number of separate particles that each power-up or bible effect call spawns.
	/// </summary>
	[SerializeField]
	private int powerUpEffectCount = 3;
	/// <summary>
	/// Lower bound on the jitter points CreateLightningPath inserts between the start and the end.
	/// </summary>
	[SerializeField]
	private int lightningPointsMin = 4;
	[SerializeField]
	private int lightningPointsMax = 9;
	/// <summary>
	/// Random flight time range in seconds for power-up particles: x is the minimum and y the
	/// maximum.
	/// </summary>
	[SerializeField]
	private Vector2 flyTime = new Vector2(0.03f, 0.16f);
	
	/// <summary>
	/// This setting, flyDelay and easeType are copied onto every power-up and bible particle's
	/// FlyToTarget.
	/// </summary>
	[SerializeField]
	private bool ignoreTimeScale = false;
	[SerializeField]
	private float flyDelay = 0.0f;
	[SerializeField]
	private GoEaseType easeType = GoEaseType.Linear;
	
	public bool hideBackgroundSymbolWhenHighlighting = false;
	
	/// <summary>
	/// Amount shown by the next UpdateFreeSpinsText call. Each flight that sets it replaces the
	/// pending value, and the field is emptied once it has been shown.
	/// </summary>
	[SerializeField]
	private string specialShowAmmount = string.Empty;
	
	/// <summary>
	/// Hides the shared lightning backdrop at load, so it only appears after AddWinBoxLightning
	/// moves it onto a cell.
	/// </summary>
	public void Awake(){
		powerUpWinBox = GameObject.FindGameObjectWithTag("PowerUpWinBox");
		
		if(powerUpWinBox)
			NGUITools.SetActive(powerUpWinBox.gameObject, false);	// old school backwards NGUI bug. forcestate can't be used
	}
	
	public void Start(){
	}
	/// <summary>
	/// Both indexes must lie inside the grid built by CreateWinBoxes: reel in [0, reels) and num in
	/// [0, rows).
	/// </summary>
	public WinBoxHighlighter GetWinBoxHighlighter(int reel, int num)
	{
		return reelWinBoxes[reel, num];
	}
	
	/// <summary>
	/// Pre-highlights are applied in the same call. Other highlights go through the coroutine,
	/// which only waits when the box is on a line and highlightDelay is positive.
	/// </summary>
	public void AddWinBox(int reel, int pos, int lineNumber, Color highlightColor, bool playFullEffect, int reelWinPropIndex = -1, bool cycleWithOthers = true, bool preHighlight = false){
		
		if(preHighlight == false)
		{
			StartCoroutine(AddWinBoxDelayed(reel, pos, lineNumber, highlightColor, playFullEffect, reelWinPropIndex, cycleWithOthers, preHighlight));
			return;
		}
		
		AddWinBoxImmediate(reel, pos, lineNumber, highlightColor, playFullEffect, reelWinPropIndex, cycleWithOthers, preHighlight);
	}
	
	private IEnumerator AddWinBoxDelayed(int reel, int pos, int lineNumber, Color highlightColor, bool playFullEffect, int reelWinPropIndex, bool cycleWithOthers, bool preHighlight)
	{
		// The wait grows with the reel index, so line boxes light from left to right. With
		// highlightDelay 0.05, reel 3 lights 0.15 s after the call. When the wait is skipped,
		// StartCoroutine runs this body to completion inside the call.
		if(lineNumber > 0 && highlightDelay > 0)
		{
			yield return new WaitForSeconds(reel * highlightDelay);
		}
		
		AddWinBoxImmediate(reel, pos, lineNumber, highlightColor, playFullEffect, reelWinPropIndex, cycleWithOthers, preHighlight);
	}
	
	
	private void AddWinBoxImmediate(int reel, int pos, int lineNumber, Color highlightColor, bool playFullEffect, int reelWinPropIndex, bool cycleWithOthers, bool preHighlight)
	{
		// The symbol is read when the highlight happens, so a delayed highlight reflects the
		// machine's grid at that moment.
		string currentSymbol = SlotsEngine.Instance.machine.GetSymbol(reel, pos);
		
		// The color tween needs both the LinesManager and ReelWinCycler singletons and a machine
		// type other than BlazingSevens. Otherwise the box keeps whatever color it already has.
		if(LinesManager.Instance && ReelWinCycler.Instance)
		{
			Color targetColor = highlightColor;
			
			if(LevelManager.CurrentLevel.machineType != SlotMachine.MachineType.BlazingSevens)
				TweenColor.Begin(reelWinBoxes[reel, pos].gameObject, 0.05f, targetColor);
		}
				
		// connect any respective line handler to this box, 
		// so it can reset the box, if there is no one else highlighting it
		if(lineNumber > 0)
		{
			reelWinBoxes[reel, pos].ConnectLineToWinBox(lineNumber);
		}
		
		// The default of -1 marks a line-only win. An index of 0 or more links the box to that
		// non-line win for cycling.
		if(reelWinPropIndex > -1)
		{
			reelWinBoxes[reel, pos].ConnectNonLineToWinBox(reelWinPropIndex, cycleWithOthers);
		}
		
		// playFullEffect is passed both as the show flag and again in the sixth argument.
		reelWinBoxes[reel, pos].ActivateTopSymbol( currentSymbol, true, playFullEffect, reel, pos, playFullEffect, preHighlight);
		
		// Pre-highlights leave the reels lit; every other highlight darkens them.
		if(preHighlight == false)
			DarkenReels();
	}
	
	// special win box to show lightning power up behind winning symbol
	public void AddWinBoxLightning(int reel, int pos){
		// There is one shared backdrop, so a second call moves it to the new cell rather than
		// adding another.
		string currentSymbol = SlotsEngine.Instance.machine.GetSymbol(reel, pos);
		
		if(powerUpWinBox){
			powerUpWinBox.transform.position = reelWinBoxes[reel, pos].transform.position;
			NGUITools.SetActive(powerUpWinBox.gameObject, true);
		}
		
		reelWinBoxes[reel, pos].ActivateTopSymbol( currentSymbol, true, true, reel, pos, false, false);
		
		DarkenReels();
	}
	
	/// <summary>
	/// Returns early when the state already matches, unless forceLock is set. Unlocking only clears
	/// the flag and leaves the top symbol alone. Locking reshows the machine's symbol; the pop
	/// effect plays only when wasLocked is false and dontShowEffect is not set.
	/// </summary>
	public void LockSymbol(int reel, int row, bool lockSymbol, bool forceLock = false, bool dontShowEffect = false)
	{
		// On a forced lock, set the lock property, but don't refresh the state of the other properties
		// like wasLocked state
		if(reelWinBoxes[reel, row].locked == lockSymbol && forceLock == false)
		{
			return;
		}
		
		reelWinBoxes[reel, row].locked = lockSymbol;
		
		if(reelWinBoxes[reel, row].locked)
		{
			bool show = reelWinBoxes[reel, row].locked && !reelWinBoxes[reel, row].wasLocked;
			
			if(dontShowEffect)
				show = false;
			
			reelWinBoxes[reel, row].ActivateTopSymbol(
				SlotsEngine.Instance.machine.GetSymbol(reel, row), 
				true, 
				show, 
				reel, 
				row, 
				false,
				false
			);
		}
		
	}
	
	/// <summary>
	/// Peeks the machine's next spin type with NextToken. Locks are cleared only when the next spin
	/// is neither RESPIN nor FREESPIN, so they carry through respin and free-spin runs.
	/// </summary>
	public void ClearLocks(){
		bool clearEffects = (MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.NextToken() 
			!= SlotMachine.SpinType.RESPIN && MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.NextToken() != SlotMachine.SpinType.FREESPIN);
		
		// don't reset when in a bonus game
		if(clearEffects)
			HideLocks();
	}
	
	/// <summary>
	/// Touches only cells that have a lock effect, clearing both the visual and the locked flag.
	/// Cells without an effect keep their flag.
	/// </summary>
	private void HideLocks() // hide locking effects, no tracking of locked symbols
	{
		for(int i = 0; i < reelWinBoxes.GetLength(0); i++)
		{
			for(int x = 0; x < reelWinBoxes.GetLength(1); x++)
			{
				if(reelWinBoxes[i, x].reelSymbolLockEffect != null)
				{
					reelWinBoxes[i, x].reelSymbolLockEffect.ShowLocked(false);
					reelWinBoxes[i, x].locked = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Reads the machine's symbolsLocked array rather than the highlighters' flags. The outer loop
	/// runs over rows, so each logged line is one row across all reels, printed at error level.
	/// </summary>
	public void PrintLocked(){
		
		string print = string.Empty;
		
		for(int y = 0; y < reelWinBoxes.GetLength(1); y++)
		{
			for(int x = 0; x < reelWinBoxes.GetLength(0); x++)
			{
				print += MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.symbolsLocked[x,y].ToString() + "   ";
			}

			print += "\n";
		}
		
		Debug.LogError(print);
	}
	
	// synchronize animations for alwaysOn lock locks
	public void SynchronizeEffects()
	{
		// Walks every cell and resyncs only those that have a lock effect.
		for(int i = 0; i < reelWinBoxes.GetLength(0); i++)
		{
			for(int x = 0; x < reelWinBoxes.GetLength(1); x++)
			{
				if(reelWinBoxes[i, x].reelSymbolLockEffect != null)
				{
					reelWinBoxes[i, x].reelSymbolLockEffect.SynchronizeEffect();
				}
			}
		}
	}
	
	/** Do the background "darken" effect when showing wins */
	public void DarkenReels(){
		// Darkening plays the alpha tween with Play(false), and Undarken uses Play(true). The two
		// directions are opposite ends of the same tween.
		if(!darkened){
			darkened = true;
			darkenBG.Play(false);
		}
	}
	
	/// <summary>
	/// Restarts the timer on every call, so the latest time wins. Two calls of 2 s made one second
	/// apart undarken 3 s after the first call.
	/// </summary>
	public void DarkenReelsTimed(float time){
		
		// Only a pending Undarken is cancelled; queued UpdateFreeSpinsText calls still run.
		CancelInvoke("Undarken");
		
		if(!darkened){
			darkened = true;
			darkenBG.Play(false);
		}
		
		Invoke("Undarken", time);
		
	}
	
	/** Reset the background 'darkening' effect */
	public void Undarken()
	{
		if(darkened)
		{
			darkened = false;
			
			darkenBG.Play(true);
		}
	}
	
	/// <summary>
	/// Shows the given item instead of the machine's symbol at that cell, with the full effect.
	/// </summary>
	public void ActivateTopSymbolPreview( int reel, int pos, string item ){
		reelWinBoxes[reel, pos].ActivateTopSymbol( item, true, true, reel, pos, false, false);
	}
	
	/** Hide a single box on the reels */
	public void HideWinBox(int reel, int row, bool finalClear = true)
	{
		// Clearing the win props after hiding removes the line and non-line links that
		// AddWinBoxImmediate set.
		reelWinBoxes[reel, row].DisableTopSymbol(true);
		reelWinBoxes[reel, row].Hide();
		
		reelWinBoxes[reel, row].ResetWinProps();
	}
	
	/** Hide all boxes in a sepcific row */
	public void HideAllOnRow(int row, bool finalClear = true)
	{
		if(reelWinBoxes == null)
			Debug.LogError("reelWinBoxes is null");
				
		// Loops over reels, hiding the box at the given row on each one.
		for(int i = 0; i < reelWinBoxes.GetLength(0); i++){
			HideWinBox(i, row, finalClear);
		}
	}
	
	/** Hide all boxes in a specific column */
	public void HideAllOnColumn(int reel, bool finalClear = true)
	{
		if(reelWinBoxes == null)
			Debug.LogError("reelWinBoxes is null");
		
		// Loops over the rows of a single reel.
		for(int i = 0; i < reelWinBoxes.GetLength(1); i++){
			HideWinBox(reel, i, finalClear);
		}
	}
	
	/** Hide all win boxes at once */
	public void HideAll(bool finalClear = true)
	{
		if(reelWinBoxes == null)
			Debug.LogError("reelWinBoxes is null");
				
		for(int i = 0; i < reelWinBoxes.GetLength(0); i++)
		{
			for(int x = 0; x < reelWinBoxes.GetLength(1); x++)
			{
				HideWinBox(i, x, finalClear);
			}
		}
		
		// Lifts the darkening once every box is hidden.
		Undarken();
	}
	
	public void SetTopSymbolAlwaysActive(int reel, int row, bool state)
	{
		reelWinBoxes[reel, row].SetTopSymbolAlwaysActive(state);
	}
	

	/// <summary>
	/// Missing references only log errors. The tag lookups are fallbacks that apply only when the
	/// inspector fields are empty.
	/// </summary>
	public void CreateWinBoxes(){
		if(winBoxPrefab == null)
			Debug.LogError("no winbox prefab set in WinBoxes manager", gameObject);
		
		if(!winBoxesRoot)
		{
			GameObject obj = GameObject.FindGameObjectWithTag("WinBoxes");
			
			if(obj)
				winBoxesRoot = obj.transform;
		}
		
		if(winBoxesRoot == null)
			Debug.LogError("winBoxesRoot not set. Hint: this should be set to the GameObject named 'WinBoxes' or 'Highlighters' under Panel_Highlighters, or tag it as 'WinBoxes'", gameObject);
		
		if(topSymbolPrefab == null)
			Debug.LogError("no topSymbolPrefab set in WinBoxes manager", gameObject);

		if(!topSymbolRoot)
		{
			GameObject obj = GameObject.FindGameObjectWithTag("TopSymbols");
			
			if(obj)
				topSymbolRoot = obj.transform;
		}
		
		if(topSymbolRoot == null)
			Debug.LogError("topSymbolRoot not set, this should be set to the GameObject named TopSymbols under Panel_Highlighters", gameObject);
		
		// The darkener is set up before the boxes are created, so the HideAll at the end finds
		// darkenBG assigned.
		SetupReelDarkener();

		// create box highlight plane and parent to it
		
		float aspectRatio = MonoSingleton<ReelsManager>.Instance.reelDisplayConfig.symbolAspectRatio;
		//New Scale is based off the ratio.
		
		winBoxScale = new Vector3(winBoxScale.x, (aspectRatio * winBoxScale.y) + 8, winBoxScale.z);
		
		// Box [i, x] sits at reel i and row x, matching the order GetSymbolPosition takes.
		reelWinBoxes = new WinBoxHighlighter[SlotsEngine.Instance.machine.numberOfReels, SlotsEngine.Instance.machine.numberOfRows];
		
		for(int i = 0; i < SlotsEngine.Instance.machine.numberOfReels; i++)
		{
			for(int x = 0; x < SlotsEngine.Instance.machine.numberOfRows; x++)
			{
				// NGUITools.AddChild parents each new box under the root.
				GameObject newBox = NGUITools.AddChild(winBoxesRoot.gameObject, winBoxPrefab.gameObject);
				
				reelWinBoxes[i,x] = newBox.GetComponent<WinBoxHighlighter>();
				
				float spacing = MonoSingleton<ReelsManager>.Instance.reelDisplayConfig.symbolSpacing;
				
				Vector3 positionOffset = MonoSingleton<ReelsManager>.Instance.GetSymbolPosition(i,x, 2f);
				
				// Only x and y come from the symbol position; z is the root's, so all boxes share
				// the panel's depth.
				newBox.transform.position = new Vector3( positionOffset.x, positionOffset.y, (newBox.transform.parent.position.z));
				newBox.transform.localScale = winBoxScale; // highlight plane is slightly larger than a symbol
				
				// Each box creates and owns its own top symbol for its cell.
				reelWinBoxes[i,x].CreateTopSymbol(i,x);
			}
		}
		
		// Starts with every box hidden. Since darkened begins false, the Undarken inside HideAll
		// changes nothing here.
		HideAll();
	}
	
	/// <summary>
	/// A ReelDarkenerOverride anywhere in the scene takes priority, and the tagged darkener is then
	/// deactivated. The TweenAlpha is taken from the chosen object's parent, not from the object
	/// itself.
	/// </summary>
	public void SetupReelDarkener()
	{
		//We need to test if the game contains ReelDarkenerOverride on a child of ACTUAL reels, if that is the case we need to deactivate the reel darkner,
		//and get the reel darkener from the child.
		
		GameObject darkenerObj = GameObject.FindGameObjectWithTag("ReelDarkener");
		
		ReelDarkenerOverride darkenerOverride = (ReelDarkenerOverride)FindObjectOfType(typeof(ReelDarkenerOverride));
		
		if(darkenerOverride)
		{
			if(darkenerObj)
				NGUITools.SetActive(darkenerObj.gameObject, false);
			
			darkenerObj = darkenerOverride.gameObject;
		}
		if(!darkenerObj)
		{
			Debug.LogError("Unable to find reels' darkener, should be a sprite tagged with 'ReelDarkener' or connected in the inspector.", gameObject);
		}
		else
		{
			darkenBG = darkenerObj.transform.parent.GetComponent<TweenAlpha>();
		}
		
		if(darkenBG == null)
		{
			Debug.LogError("darkenBG not set, Make sure there is a TweenAlpha attached to the parent of the darkener sprite tagged 'ReelDarkener'", gameObject);
		}
	}
	
	/// <summary>
	/// Starts at the box's flyFromPos, or at the box itself when that is null. The path can pass
	/// through the shared midpoint. Setting specialShowAmmount after Invoke still lands in time,
	/// because the invoked call runs flyTime seconds later.
	/// </summary>
	public void CreateFlyingStarEffect(int reel, int pos, Transform flyToPos, string showAmmount = "", GameObject sendReachedEventTo = null, float flyTime = 0.5f, bool useMidPoint = true, GoEaseType easeType = GoEaseType.QuadInOut)
	{		
		GameObject star = NGUITools.AddChild(FlyingStarParentObject, flyingStarPrefab, true);
		
		// This local named transform hides the component's own transform for the rest of the
		// method.
		Transform transform = (reelWinBoxes[reel, pos].flyFromPos == null ? reelWinBoxes[reel, pos].gameObject.transform : reelWinBoxes[reel, pos].flyFromPos);
		
		star.transform.position = transform.position;
		
		Vector3[] path;
		
		if(useMidPoint)
		{
			path = new Vector3[3];
			path[0] = transform.position;
			path[1] = FlyingStarMidPoint.position;
			// The path stores world positions captured now, so the flight does not follow a target
			// that moves later.
			path[2] = new Vector3( flyToPos.position.x, flyToPos.position.y, flyToPos.position.z);
		}
		else
		{
			path = new Vector3[2];
			path[0] = transform.position;
			path[1] = new Vector3( flyToPos.position.x, flyToPos.position.y, flyToPos.position.z);
		}
		FlyToTarget t = star.GetComponent(typeof(FlyToTarget)) as FlyToTarget;
		t.time = flyTime;
		
		t.Fly(path, sendReachedEventTo);
		
		Invoke("UpdateFreeSpinsText", flyTime);
		specialShowAmmount = showAmmount;
		SlotsSounds.Instance.PlaySound(SlotsSounds.Instance.rewards.getStar, "UI");
	}
	
	
	public void CreateFlyingPowerUpEffect(int reel, int pos, Transform flyTo, GameObject sendReachedEventTo = null)
	{
		// Every particle gets its own flight time and path and schedules its own text refresh.
		// With the default count of 3, the text updates three times.
		for(int i = 0; i < powerUpEffectCount; i++)
		{
			// Equal bounds skip Random.Range. The default gives a time between 0.03 and 0.16 s.
			float fTime = flyTime.x == flyTime.y ? flyTime.x : UnityEngine.Random.Range(flyTime.x, flyTime.y);
			
			GameObject star = NGUITools.AddChild(FlyingStarParentObject, flyingPowerUpPrefab, true);
			
			Transform t = (reelWinBoxes[reel, pos].flyFromPos == null ? reelWinBoxes[reel, pos].gameObject.transform : reelWinBoxes[reel, pos].flyFromPos);
			
			star.transform.position = t.position;
			
			Vector3[] path = CreateLightningPath(t.position, flyTo.position, lightningPointsMin, lightningPointsMax); 
						
			FlyToTarget fty = star.GetComponent(typeof(FlyToTarget)) as FlyToTarget;
			fty.ignoreTimeScale = ignoreTimeScale;
			fty.flyDelay = flyDelay;
			fty.flyEaseType = easeType;
			fty.time = fTime;
			
			fty.Fly(path, sendReachedEventTo);
			
			Invoke("UpdateFreeSpinsText", fTime);
		}
	}
	
	public void CreateFlyingBibleEffect(int reel, int pos, Transform flyTo, GameObject sendReachedEventTo = null)
	{
		for(int i = 0; i < powerUpEffectCount; i++)
		{
			// Uses a fixed 0.4 s in place of the random range, with the same power-up prefab and
			// lightning path.
			float fTime = 0.4f;
			
			GameObject star = NGUITools.AddChild(FlyingStarParentObject, flyingPowerUpPrefab, true);
			
			Transform t = (reelWinBoxes[reel, pos].flyFromPos == null ? reelWinBoxes[reel, pos].gameObject.transform : reelWinBoxes[reel, pos].flyFromPos);
			
			star.transform.position = t.position;
			
			Vector3[] path = CreateLightningPath(t.position, flyTo.position, lightningPointsMin, lightningPointsMax); 
			
			FlyToTarget fty = star.GetComponent(typeof(FlyToTarget)) as FlyToTarget;
			fty.ignoreTimeScale = ignoreTimeScale;
			fty.flyDelay = flyDelay;
			fty.flyEaseType = easeType;
			fty.time = fTime;
			
			fty.Fly(path, sendReachedEventTo);
			
			Invoke("UpdateFreeSpinsText", fTime);
		}
	}
	
	/// <summary>
	/// Works like the star effect but with a caller-supplied prefab. The flight starts only after a
	/// 0.75 s pop, and the text refresh is scheduled inside WaitAndFly, only during free spins.
	/// </summary>
	public void CreateFlyingGenericEffect(GameObject flyingPrefab, int reel, int pos, Transform flyToPos, string showAmmount = "", GameObject sendReachedEventTo = null, float flyTime = 0.5f, bool useMidPoint = true, GoEaseType easeType = GoEaseType.QuadInOut)
	{		
		// Create a star, and put it in the proper place
		GameObject star = NGUITools.AddChild(FlyingStarParentObject, flyingPrefab.gameObject, true);
		
		Transform transform = (reelWinBoxes[reel, pos].flyFromPos == null ? reelWinBoxes[reel, pos].gameObject.transform : reelWinBoxes[reel, pos].flyFromPos);
		
		star.transform.position = transform.position;
		
		Vector3[] path;
		
		if(useMidPoint)
		{
			Debug.Log ("Flying 3+ points");
			path = new Vector3[3];
			path[0] = transform.position;
			path[1] = FlyingStarMidPoint.position;
			path[2] = new Vector3( flyToPos.position.x, flyToPos.position.y, flyToPos.position.z);
		}
		else
		{
			Debug.Log ("Flying A to B");
			path = new Vector3[2];
			path[0] = transform.position;
			path[1] = new Vector3( flyToPos.position.x, flyToPos.position.y, flyToPos.position.z);
		}
		
		specialShowAmmount = showAmmount;
		
		FlyToTarget t = star.GetComponent(typeof(FlyToTarget)) as FlyToTarget;
		// Without a FlyToTarget, the spawned object stays at the start and no refresh is
		// scheduled; the sound still plays.
		if(t) {
			t.time = flyTime;
			t.flyEaseType = easeType;
			// tween the freespin/bonus symbol up and then start flying to its target
			float popAndWaitTime = 0.75f;
			StartCoroutine(WaitAndFly(t, path, sendReachedEventTo, popAndWaitTime));
		}
		SlotsSounds.Instance.PlaySound(SlotsSounds.Instance.rewards.getStar, "UI");
	}
	
	/// <summary>
	/// Tweens the object toward 1.5 times its current local scale with ElasticPunch easing. It
	/// waits out the pop before launching along the path.
	/// </summary>
	private IEnumerator WaitAndFly(FlyToTarget flyToTarget, Vector3[] path, GameObject sendReachedEventTo, float popAndWaitTime)
	{
		// tween the freespin/bonus symbol up and then start flying to its target
		GoTweenConfig punchScaleConfig = new GoTweenConfig()
			.scale(flyToTarget.transform.localScale * 1.5f)
			.setEaseType(GoEaseType.ElasticPunch);
		Go.to(flyToTarget.transform, popAndWaitTime, punchScaleConfig);
		
		yield return new WaitForSeconds(popAndWaitTime);
		flyToTarget.Fly(path, sendReachedEventTo);
		
		// The spin type is checked after the wait, so the machine's state at launch decides.
		// Adding flyDelay lines the refresh up with the particle's arrival.
		if(SlotsEngine.Instance.machine.spinType == SlotMachine.SpinType.FREESPIN)
		{
			Invoke("UpdateFreeSpinsText", flyToTarget.time + flyToTarget.flyDelay);
		}
	}
	
	/// <summary>
	/// Returns start, then the given points, then end: two given points become a four-point path.
	/// </summary>
	private Vector3[] StartAndEndPath(Vector3 start, Vector3 end, Vector3[] path)
	{
		Vector3[] newPath = new Vector3[path.Length + 2];
		
		for(int i = 0; i < newPath.Length; i++)
		{
			if(i == 0)
			{
				newPath[0] = start;
			}
			else if(i == (newPath.Length - 1))
			{
				newPath[newPath.Length - 1] = end;
			}
			else
			{
				newPath[i] = path[i - 1];
			}
		}
		
		
		return newPath;
	}
	
	/// <summary>
	/// Spaces numPoints points evenly along the straight line and pushes each one sideways by up to
	/// 10% of the total distance. The push is scaled by a tent that peaks at the midpoint. For a
	/// 100-unit line with 4 points at x 20, 40, 60, 80, the x offsets reach ±4, ±8, ±8, ±4, the y
	/// offsets one tenth of that, and z stays on the line.
	/// </summary>
	private Vector3[] CreateLightningPath(Vector3 start, Vector3 end, int minPoints, int maxPoints)
	{
		int numPoints = RandomSet.singleInRange(minPoints, maxPoints);
		
		Vector3[] pointAry = new Vector3[numPoints + 2];
		
		pointAry[0] = start;
		pointAry[numPoints + 1] = end;
		
		
		for(int i = 1; i <= numPoints; i++)
		{
			float progress = (i / (numPoints + 1.0f));
			Vector3 point = (end - start) * progress + start;
			
			float distance = (Vector3.Distance(start,end) * 0.1f); // 10 %
			
			// The tent factor is 0 at both ends and 1 at progress 0.5. A point at progress 0.25
			// gets half the maximum push.
			float sidewaysDistance = (distance * (1 - Mathf.Abs((progress - 0.5f) * 2)));
			
			pointAry[i] = point + new Vector3(UnityEngine.Random.Range (-1.0f,1.0f) * sidewaysDistance, 
				UnityEngine.Random.Range (-0.1f,0.1f) * sidewaysDistance, 0);
		}
		
		
		return pointAry;
		
	}
	
	/// <summary>
	/// Public, because Invoke calls it by name after each flight.
	/// </summary>
	public void UpdateFreeSpinsText()
	{
		FreeSpinUI.Instance.UpdateFreeSpinsText();
		
		// The extra-spins message shows once, only when the last flight supplied an amount.
		if(specialShowAmmount != string.Empty)
		{
			FreeSpinUI.Instance.additionalSpinsMessage.ShowMessage(specialShowAmmount);
			specialShowAmmount = string.Empty;
		}
	}
}
