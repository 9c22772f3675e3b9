using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// This is the main class that manages creating the animations for the win boxes on the slots. 
/// It uses winning lines tied to the box using the 'connectLineToWinBox' communication used within 'WinLines'
/// When a winning line comes in and animation is triggered based on the type of win
/// </summary>
public class WinBoxHighlighter : MonoBehaviour 
{
	//============================================================================
	// VARIABLES
	//============================================================================
	#region Vars

	/// Generic bool to see if winbox is showing or not
	bool showing = false;
	
	/// This is the reference to the top renderer/depiction that is used to display over the reel symbol (can be used to differentiate between stacked wild symbols)
	ReelSymbol topSymbolSprite;
	/// This is a reference to the tweeners used within the 'burst' animation of the topSymbolRenderer
	TweenScale topSymbolTweener;
	 /// This is reference to the winning lines that effect this winbox
	List<int> lineConnections = new List<int>();
	
	[NonSerialized]
	public ReelSymbolLockEffect reelSymbolLockEffect;
	AnimatedSwapReelSymbol swapReelSymbol;
	AnimatedSpinReelSymbol spinReelSymbol;
	
	ParticleSystem specialParticles;
	ParticleSystem specialParticlesBurst;
	
	[SerializeField]
	/// The effect prefab to be shown on a win
	[Tooltip("The effect prefab to be shown on a win")]
	GameObject boxEffectPrefab;
	WinBoxParticleEffect winBoxParticleEffect;
	
	/// The position of the specific symbol
	[HideInInspector]
	public Transform flyFromPos;
	
	/// Holds the 2D positions of the symbols in the game
	SymbolPositions2D symbolsPos2D;
	
	/// <summary>
	/// Backing field for locked; writes go through the property so wasLocked always holds the value
	/// from before the most recent assignment.
	/// </summary>
	bool _locked;
	public bool locked 
	{
		get { return _locked; }
		set 
		{ 
			// Captured before overwriting so callers can compare previous and current lock state,
			// e.g. false then true means the box was just locked.
			wasLocked = _locked;
			_locked = value;
		}
	}
	
	/// Was locked last time it was checked
	public bool wasLocked;
	/// Checks if the top symbol should stay active after cycling
	bool stayActive = false;
	
	/// Reference to the spawed effect object
	GameObject effect;
	/// The position of the reel that the win box is linked to
	/// THIS SHOULD NOT BE SET UNLESS THROUGH THE 'CreateTopSymbol' CALLED FROM THE 'ReelMatrixSetup'
	public int reelPosX { get; private set; }
	/// THIS SHOULD NOT BE SET UNLESS THROUGH THE 'CreateTopSymbol' CALLED FROM THE 'ReelMatrixSetup'
	public int reelPosY { get; private set; }
	
	/// Current color of the win box
	Color color = new Color(0f, 0f, 0f, 0f);
	
	/// Unlit alpha value
	[Tooltip("Alpha value to use when not lit, 0 makes it invisible")]
	[SerializeField]
	float unlitAlpha = 0.5f;

	/// <summary>
	/// Sprite name from the last ActivateTopSymbol call; UpdateColors re-activates with it and
	/// setSprite false, so it must be set before any colour change arrives.
	/// </summary>
	string lastItem = string.Empty;
	/// <summary>
	/// Used for multi-line wins, will not break highlight.
	/// </summary>
	bool cycleWithOthers = true;
	/// <summary>
	/// Non-line win variables
	/// </summary>
	int nonLineReelWinIndex = -1;
	
	#endregion
	
	//============================================================================
	// METHODS/FUNCTIONS
	//============================================================================
	#region Methods
	
	/// <summary>
	/// Find the symbol positions and listen for winning line color changes
	/// </summary>
	void Awake()
	{
		// May be null; SetupReelPos then leaves flyFromPos unset.
		symbolsPos2D = FindObjectOfType(typeof(SymbolPositions2D)) as SymbolPositions2D;
		NotificationCenter.DefaultCenter.AddObserver(this, "OnWinningLineColorChange");
	}
		
	/// <summary>
	/// Initialize the win boxes
	/// </summary>
	void Start()
	{
		// Runs after CreateTopSymbol has set reelPosX/Y and created topSymbolSprite; if Start runs
		// first, the symbol and tweener lookups below fail.
		SetupReelPos();
	}
	
	void SetupReelPos()
	{
		if (gameObject == null)
		{
			Debug.LogError("gameObject is null wtf??");
		}

		// Only logs; the next line still dereferences topSymbolSprite, so a missing symbol throws
		// there.
		if (topSymbolSprite == null || topSymbolSprite.gameObject == null) {
			Debug.LogError("topSymbol is null!?", gameObject);
		}

		topSymbolTweener = topSymbolSprite.gameObject.GetComponent(typeof(TweenScale)) as TweenScale;

		if (topSymbolTweener == null) {
			Debug.LogError("Could not find topSymbolTweener");
		}

		// The burst tweens from the configured enlarged scale down to the tweener's 'to' scale.
		topSymbolTweener.from = Vector3.one*MonoSingleton<ReelsManager>.Instance.reelDisplayConfig.highlightBurstScale;

		if (symbolsPos2D != null)
		{
			flyFromPos = symbolsPos2D.GetSymbolPosition(reelPosX, reelPosY);
		}
		
		reelSymbolLockEffect = topSymbolSprite.GetComponent<ReelSymbolLockEffect>();
		if(reelSymbolLockEffect)
		{
			reelSymbolLockEffect.ShowLocked(false);
		}
	}
	
	/// <summary>
	/// This is used for pre-instantiating the win boxes that can be used later.
	/// </summary>
	void SpawnBoxEffect()
	{
		// Parented under the shared win boxes root, not under this object, so it must be placed
		// from this box's world position below.
		effect = NGUITools.AddChild((MonoSingleton<WinBoxes>.Instance.winBoxesRoot).gameObject, boxEffectPrefab);

		effect.transform.position = transform.position;
		// Z is flattened to 0 in the root's local space after copying the world position, keeping
		// x and y aligned with the box.
		effect.transform.localPosition = new Vector3( effect.transform.localPosition.x, effect.transform.localPosition.y, 0f );
		effect.transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, 1);
		PlayWinBoxParticleEffect(false);
	}
	
	/// <summary>
	/// Connect a particular winning line to this win box. WinLines is one of the communicating components that uses this method
	/// </summary>
	/// <param name="line"></param>
	public void ConnectLineToWinBox(int line)
	{
		lineConnections.Add(line);
	}
	
	/// <summary>
	/// Connect a non-line reel wins to the winbox.
	/// </summary>
	/// <param name="index"></param>
	/// <param name="mCycleWithOthers"></param>
	public void ConnectNonLineToWinBox(int index, bool mCycleWithOthers)
	{
		nonLineReelWinIndex = index;
		cycleWithOthers = mCycleWithOthers;
	}
	
	/// <summary>
	/// Starts showing the top symbol with the appropriate visuals and effects
	/// This is used when we want a particular symbol to animate coming in, for example the "Wild Anchor" (five-star)
	/// </summary>
	/// <param name="item">The sprite name of the top symbol</param>
	/// <param name="setSprite">Set the sprite found by name in the param 'item'</param>
	/// <param name="playStartEffect">Play the badda-boom start effect, or no?</param>
	/// <param name="reel">Reel of the playable symbol.</param>
	/// <param name="pos">Pos of the playable symbol.</param>
	/// <param name="playAnimationEffect">Play a secondary animation effect for special symbols (wild anchor animation)?</param>
	/// <param name="preHighlight">This is used for the pre-animation and hides some of effects</param>
	public void ActivateTopSymbol(string item, bool setSprite, bool playStartEffect, int reel, int pos, bool playAnimationEffect, bool preHighlight = false)
	{
		// Clears any spin animation left from a previous activation before the symbol is shown
		// again.
		if(spinReelSymbol)
		{
			spinReelSymbol.ClearAnimation();
		}
		NGUITools.SetActive(topSymbolSprite.gameObject, true);
		
		if (setSprite)
		{
			topSymbolSprite.transform.localScale = new Vector3(1,1,1);
			SetTopSprite(item);
			// Snaps to the tween's end scale so a fresh sprite without the start effect appears at
			// its resting size.
			topSymbolTweener.transform.localScale = topSymbolTweener.to;
		}
		
		if(playStartEffect)
		{
			//trigger the bada-boom effect
			topSymbolTweener.Reset();
			topSymbolTweener.Play(true);

			if(preHighlight)
			{
				topSymbolSprite.PlayEffect( ReelSymbol.PARTICLE_EFFECTS.GLOW_MIST, false, false );
			}
			else if(!MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.IsLineSymbol(item))
			{
				//play extra effect for the special symbols
				if(item == SlotMachine.SYMBOL_SCATTER)
				{
					topSymbolSprite.PlayEffect(ReelSymbol.PARTICLE_EFFECTS.ARCANE_SPARKS_BURST, false, false );
					topSymbolSprite.PlayEffect(ReelSymbol.PARTICLE_EFFECTS.GLIMMERING_OUTLINE, true, false );
					topSymbolSprite.ModifyEffectColor( ReelSymbol.PARTICLE_EFFECTS.GLIMMERING_OUTLINE, Color.white, true );
					topSymbolSprite.PlayEffect(ReelSymbol.PARTICLE_EFFECTS.GLOW_MIST, false, false);
				}
				if(item == SlotMachine.SYMBOL_WILD)
				{
					topSymbolSprite.PlayEffect(ReelSymbol.PARTICLE_EFFECTS.GLIMMERING_OUTLINE, true, false );
					topSymbolSprite.ModifyEffectColor( ReelSymbol.PARTICLE_EFFECTS.GLIMMERING_OUTLINE, Color.white, true );
					if(!MonoSingleton<ReelsManager>.Instance.reelDisplayConfig.useSpecialSymbolFX)
					{
						topSymbolSprite.PlayEffect(ReelSymbol.PARTICLE_EFFECTS.GLOW_MIST, true, false);
					}
				}
				if(item == SlotMachine.SYMBOL_MINIGAME)
				{
					topSymbolSprite.PlayEffect(ReelSymbol.PARTICLE_EFFECTS.FLASHING_RAYS, false, false );
					topSymbolSprite.PlayEffect(ReelSymbol.PARTICLE_EFFECTS.ARCANE_SPARKS_BURST, false, false );
					topSymbolSprite.PlayEffect(ReelSymbol.PARTICLE_EFFECTS.ARCANE_SPARKS_LINGER, false, false);
					topSymbolSprite.PlayEffect(ReelSymbol.PARTICLE_EFFECTS.GLOW_MIST, true, false);
				}
				if(item == SlotMachine.SYMBOL_FREESPIN)
				{
					topSymbolSprite.PlayEffect(ReelSymbol.PARTICLE_EFFECTS.ARCANE_SPARKS_BURST, false, false );
					topSymbolSprite.PlayEffect(ReelSymbol.PARTICLE_EFFECTS.ARCANE_SPARKS_LINGER, true, false);
					topSymbolSprite.PlayEffect(ReelSymbol.PARTICLE_EFFECTS.GLOW_MIST, false, false);
				}
				if(item == SlotMachine.SYMBOL_JACKPOT)
				{
					topSymbolSprite.PlayEffect(ReelSymbol.PARTICLE_EFFECTS.GLIMMERING_OUTLINE, false, false );
					topSymbolSprite.ModifyEffectColor( ReelSymbol.PARTICLE_EFFECTS.GLIMMERING_OUTLINE, Color.white, true );
					topSymbolSprite.PlayEffect(ReelSymbol.PARTICLE_EFFECTS.FLASHING_RAYS, true, false);
					topSymbolSprite.PlayEffect(ReelSymbol.PARTICLE_EFFECTS.GLOW_MIST, true, false);
				}
			}
			else
			{
				topSymbolSprite.PlayEffect(ReelSymbol.PARTICLE_EFFECTS.ARCANE_SPARKS_BURST, false, false);
				topSymbolSprite.PlayEffect(ReelSymbol.PARTICLE_EFFECTS.ARCANE_SPARKS_LINGER, false, false);
				topSymbolSprite.PlayEffect(ReelSymbol.PARTICLE_EFFECTS.FLASHING_RAYS, false, false);
				topSymbolSprite.PlayEffect(ReelSymbol.PARTICLE_EFFECTS.GLOW_MIST, false, false);
				// Line symbols never keep the outline that a special symbol may have left running.
				topSymbolSprite.StopEffect(ReelSymbol.PARTICLE_EFFECTS.GLIMMERING_OUTLINE, false);
			}
		}
		// The glow is only shown by UpdateColors when this box's win is the one flashing.
		topSymbolSprite.HideGlowTexture();

		ReelWinProperties reelWinProps = MonoSingleton<ReelWinCycler>.Instance.GetReelWinPropertyByIndex(nonLineReelWinIndex);
		if(reelWinProps != null)
		{
			// Values are shown only when autospinning, on a non-normal spin, or when NextToken is
			// non-zero.
			if(ButtonAutoSpin.Instance.autoSpinActive || MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.spinType != SlotMachine.SpinType.NORMAL || MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.NextToken() != 0)
			{
				topSymbolSprite.SetValue(reelWinProps.symbolText);
				topSymbolSprite.ShowLabel();
			}
		}

		if (topSymbolSprite.sprite.spriteName == SlotMachine.SYMBOL_XP)
		{
			topSymbolSprite.SetValue(Math.Round(Economy.rubyPerSymbol));
			topSymbolSprite.ShowLabel();
		}

		if(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.ThunderBuffalo &&
		   topSymbolSprite.sprite.spriteName == SlotMachine.SYMBOL_WILD)
		{
			if(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.spinType == SlotMachine.SpinType.NORMAL)
			{
				// On normal spins the Thunder Buffalo wild carries no label; other spin types show
				// a 3x label.
				topSymbolSprite.SetValue(string.Empty);
			}
			else
			{
				topSymbolSprite.SetValue("3x");
				topSymbolSprite.ShowLabel();
			}
		}
		
		// Stored so later colour cycles can re-activate without knowing the item.
		lastItem = item;
		
		if (playAnimationEffect)
		{
			if(item == SlotMachine.SYMBOL_FREESPIN && MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.FiveStar)
			{
				swapReelSymbol.Play(SlotMachine.SYMBOL_WILD);
			}
			
			if( item == SlotMachine.SYMBOL_MINIGAME &&
				MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type == SlotMachine.MachineType.FortunateWheel &&
				MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.minigameHitCreditValue > 0)
			{
				spinReelSymbol.Play();
			}
		}
		
		if(reelSymbolLockEffect)
		{
			reelSymbolLockEffect.ShowLocked(locked);
		}
		showing = true;
		
		// The reel's own symbol is hidden so only the enlarged top symbol is visible;
		// DisableTopSymbol shows it again.
		MonoSingleton<ReelsManager>.Instance.reels[reel].reel2DSymbolStrips[0].HideSymbol(pos);
	}
	
	/// <summary>
	/// Disables the top symbol from showing.
	/// </summary>
	public void DisableTopSymbol(bool finalClear)
	{
		// A top symbol set always active survives cycling and is only removed by a final clear.
		if (stayActive && !finalClear)
		{
			return;
		}
		
		stayActive = false;
		// Restores the reel symbol hidden by ActivateTopSymbol, using the stored reel position.
		MonoSingleton<ReelsManager>.Instance.reels[reelPosX].reel2DSymbolStrips[0].ShowSymbol(reelPosY);
		NGUITools.SetActive(topSymbolSprite.gameObject, false);
	}
	
	/// <summary>
	/// Swap the top symbol's sprite.
	/// </summary>
	/// <param name="spriteName"></param>
	public void SwapTopSprite(string spriteName)
	{
		SetTopSprite(spriteName);
	}
	
	/// <summary>
	/// Setting the sprite based on the sprite name given
	/// </summary>
	/// <param name="spriteName"></param>
	private void SetTopSprite(string spriteName)
	{
		topSymbolSprite.SetSprite(spriteName);
	}

	/// <summary>
	/// Create a top symbol for the win box and adds it 
	/// </summary>
	public void CreateTopSymbol(int posX, int posY)
	{
		reelPosX = posX;
		reelPosY = posY;
		// Sets reelPosX/Y first because InitializeTopSymbol passes them to the animated symbol
		// components.
		GameObject symbolObject = NGUITools.AddChild(MonoSingleton<WinBoxes>.Instance.topSymbolRoot.gameObject, MonoSingleton<WinBoxes>.Instance.topSymbolPrefab.gameObject);
		topSymbolSprite = symbolObject.GetComponent<ReelSymbol>();
		topSymbolSprite.transform.position = new Vector3(transform.position.x, transform.position.y, MonoSingleton<WinBoxes>.Instance.topSymbolRoot.position.z);
		
		InitializeTopSymbol();
	}

	/// <summary>
	/// Initializes the top symbol in the HEIARCHY and adds it to the list
	/// </summary>
	private void InitializeTopSymbol()
	{
		NGUITools.SetActive(topSymbolSprite.gameObject, false);
		topSymbolSprite = topSymbolSprite.gameObject.GetComponent<ReelSymbol>(); 
		if (!topSymbolSprite)
		{
			Debug.LogError("could not find ReelSymbol attached to winboxhighlighter " + gameObject.name, gameObject);
		}
		else
		{
			// One depth above its prefab value so the top symbol draws over the reel symbol.
			topSymbolSprite.sprite.depth = topSymbolSprite.sprite.depth + 1;
		}

		swapReelSymbol = topSymbolSprite.GetComponent<AnimatedSwapReelSymbol>();
		spinReelSymbol = topSymbolSprite.GetComponent<AnimatedSpinReelSymbol>();
		
		if (!swapReelSymbol)
		{
			Debug.LogWarning("could not find 'animatedReelSymbol' for winboxhighlighter");
		}
		else
		{
			swapReelSymbol.SetupReelPos(reelPosX, reelPosY, true);
		}
		if(spinReelSymbol)
		{
			spinReelSymbol.SetupReelPos(reelPosX, reelPosY, true);
		}
		
		// The box effect is spawned here, so PlayWinBoxParticleEffect fails on a null effect if
		// called before CreateTopSymbol.
		SpawnBoxEffect();
	}

	public void OnWinningLineColorChange(Notification notification)
	{
		UpdateColors();
	}
	
	/// <summary>
	/// updates the color of the background sprite and the top symbol based on the current winning line that it has cycled to. This is later used for color tinting the particle shaders
	/// </summary>
	public void UpdateColors ()
	{
		if (showing)
		{
			ReelWinProperties currentFlashingReelWin = MonoSingleton<ReelWinCycler>.Instance.GetCurrentFlashingWin;
			int reelPropIndex = MonoSingleton<ReelWinCycler>.Instance.GetReelWinPropIndex(currentFlashingReelWin);
			
			// Lit when the flashing win is one of this box's lines or is the non-line win linked
			// to it; an unlinked box keeps index -1.
			if (lineConnections.Contains(currentFlashingReelWin.lineNumber) || nonLineReelWinIndex == reelPropIndex)
			{
				//line win or non line wins
				if (color != currentFlashingReelWin.highlightColor)
				{
					color = currentFlashingReelWin.highlightColor;
					if(LevelManager.CurrentLevel.machineType != SlotMachine.MachineType.BlazingSevens)
					{
						TweenColor.Begin(gameObject, 0.25f, color);
					}
					topSymbolSprite.ModifyEffectColor( ReelSymbol.PARTICLE_EFFECTS.GLIMMERING_OUTLINE, color, true );
				}
				PlayWinBoxParticleEffect(true);
				ActivateTopSymbol(lastItem, false, false, reelPosX, reelPosY, false);
				topSymbolSprite.ShowGlowTexture(color);
				
				if(nonLineReelWinIndex == reelPropIndex && !string.IsNullOrEmpty(currentFlashingReelWin.symbolText))
				{
					topSymbolSprite.SetValue(currentFlashingReelWin.symbolText);
					//if the fortunate wheel, delay the label in order to not obscure the multiplier on the molten alien
					if(MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.type != SlotMachine.MachineType.FortunateWheel)
					{
						topSymbolSprite.ShowLabel();
					}
					else
					{
						topSymbolSprite.ShowLabel(0.25f);
					}
				}
				else
				{
					topSymbolSprite.HideLabel();
				}
			}
			else if (cycleWithOthers || stayActive)
			{
				//only allow multi-line wins to reset visuals for single line wins else just leave it alone.
				color.a = unlitAlpha;
				if(LevelManager.CurrentLevel.machineType != SlotMachine.MachineType.BlazingSevens)
				{
					TweenColor.Begin(gameObject, 0.0f, new Color(color.r,color.g,color.b,unlitAlpha));
				}
				PlayWinBoxParticleEffect(false);
				topSymbolSprite.HideGlowTexture();
				DisableTopSymbol(false);
				topSymbolSprite.HideLabel();
			}
		}
	}
	
	/// <summary>
	/// Set the color of the winning box
	/// </summary>
	/// <param name="winBoxColor"></param>
	public void SetColor(Color winBoxColor)
	{
		color = winBoxColor;
	}
	
	public void ShowReelSymbolValue(decimal value)
	{
		topSymbolSprite.SetValue(value);
		topSymbolSprite.ShowLabel();
	}
	
	/// <summary>
	/// Very important method for evoking the 'WinBoxParticleEffect' animation
	/// </summary>
	/// <param name="play"></param>
	public void PlayWinBoxParticleEffect(bool play)
	{
		if (winBoxParticleEffect == null)
		{
			// Found lazily on first use and cached.
			winBoxParticleEffect = effect.GetComponentInChildren<WinBoxParticleEffect>();
			if (winBoxParticleEffect == null)
			{
				Debug.LogError("Did not initialize/find the particlePathTween effect", effect.gameObject);
				return;
			}
		}
		
		winBoxParticleEffect.gameObject.SetActive(play);
	}
	
	/// <summary>
	/// Used through 'WinLines', it effects on the animation. At the moment what this effects is that it hides the whole winbox
	/// </summary>
	public void Hide()
	{
		UISprite sprite = gameObject.GetComponent(typeof(UISprite)) as UISprite;
		
		//has to be a delay since we also have a visual in the background already
		TweenColor tween = TweenColor.Begin(gameObject, 0.01f, new Color(1,1,1,0));
		
		if (tween)
		{
			tween.Reset();
		}
		
		sprite.alpha = 0;
		
		if (winBoxParticleEffect != null)
		{
			winBoxParticleEffect.gameObject.SetActive(false);
		}
		
		showing = false;
		// Clearing connections means the box lights again only after lines are reconnected.
		lineConnections.Clear();
	}

	public void ResetWinProps()
	{
		cycleWithOthers = true;
		nonLineReelWinIndex = -1;
		// nonLineReelWinIndex -1 unlinks the box from any non-line win.
		topSymbolSprite.StopAllEffectTypes();
	}
	
	public void SetTopSymbolAlwaysActive(bool state)
	{
		stayActive = state;
	}
	
	#endregion
}
