// The machine's part of the game scene (the root "Game"): the slot engine, the reels with their
// darkener and effects, the win boxes with their prefabs, the pay lines and the win cycler, the
// spin HUD, the free-spin UI, the line help, the max bet label, the camera and Golden Dragon.
using UnityEngine;

namespace SlotsHost
{
	public static class SlotsScene
	{
		public static void Build()
		{
			// The whole machine hangs under the root Game.
			GameObject game = Make.Object("Game");
			Make.Add<SlotsEngine>("SlotsEngine", game);

			ReelsManager reels = Make.Add<ReelsManager>("Reels", game);
			reels.gameObject.AddComponent<SymbolPositions2D>();
			reels.reelFX = Make.Add<ReelFX>("ReelFX", reels.gameObject);
			// A sparkling border sprite under ReelFX, switched off.
			Make.Sprite("ReelFXTypeSparklingReelBorder", reels.reelFX.gameObject, "sparkling_border", false);
			GameObject darkener = Make.Object("Darkener", reels.gameObject);
			darkener.AddComponent<UIPanel>();
			// Fades alpha from 0.6 to 0 over 0.3 seconds.
			TweenAlpha darken = darkener.AddComponent<TweenAlpha>();
			darken.from = 0.6f;
			darken.to = 0f;
			darken.duration = 0.3f;
			// This object, like WinBoxes, TopSymbols and PowerUpWinBox below, carries a Unity tag
			// named after its role.
			Make.Sprite("ReelDarkener", darkener, "darkener").gameObject.tag = "ReelDarkener";

			GameObject highlighters = Make.Object("Highlighters", game);
			Make.Object("WinBoxes", highlighters).tag = "WinBoxes";
			Make.Object("TopSymbols", highlighters).tag = "TopSymbols";
			GameObject flyingStars = Make.Object("FlyingStars", game);
			WinBoxes winBoxes = Make.Add<WinBoxes>("WinBoxes", game);
			// Make.Set reaches the private serialized fields by reflection; topSymbolPrefab is
			// public and is set directly.
			Make.Set(winBoxes, "winBoxPrefab", WinBoxPrefab());
			winBoxes.topSymbolPrefab = TopSymbolPrefab();
			Make.Set(winBoxes, "flyingStarPrefab", FlyerPrefab("FlyingStar", "star"));
			Make.Set(winBoxes, "flyingPowerUpPrefab", FlyerPrefab("FlyingPowerUp", "power_up"));
			// Flying stars get FlyingStars as their parent, and MidPoint is created as a child of
			// it.
			Make.Set(winBoxes, "flyingStarParent", flyingStars.transform);
			Make.Set(winBoxes, "flyingStarMidPoint", Make.Object("MidPoint", flyingStars).transform);
			Make.Sprite("PowerUpWinBox", game, "power_up_box").gameObject.tag = "PowerUpWinBox";
			// An effect to fly with CreateFlyingGenericEffect; it stays where it is until a copy flies.
			Make.Sprite("Sparkle", Make.Object("Effects", game), "sparkle").gameObject.AddComponent<FlyToTarget>();

			Make.Add<LinesManager>("Lines", game);
			ReelWinCycler cycler = Make.Add<ReelWinCycler>("WinCycler", game);
			// LineFlash is a child of the cycler, passed in as its GameObject.
			cycler.lineFlash = Make.Add<WinningLineColorChangeOnEnable>("LineFlash", cycler.gameObject).gameObject;

			GameControlUI controls = Make.Add<GameControlUI>("Controls", game);
			controls.spinControls = Make.Object("SpinControls", controls.gameObject);
			Make.Button("SpinButton", controls.spinControls);
			controls.topBar = Make.Sprite("TopBar", controls.gameObject, "top_bar").gameObject;
			// Disabled, starting from y -400.
			TweenPosition frames = Make.Add<TweenPosition>("ReelFrames", controls.gameObject);
			frames.enabled = false;
			frames.from = new Vector3(0f, -400f, 0f);
			controls.reelFramesTween = frames;

			UILabel credits = Make.Label("Credits", game);
			credits.gameObject.tag = "PlayerCreditsStatView";
			// The credits label is tagged and also carries a CurrencyStatView whose valueLabel is
			// this same label.
			credits.gameObject.AddComponent<CurrencyStatView>().valueLabel = credits;
			Make.Add<ButtonAutoSpin>("AutoSpin", game).gameObject.AddComponent<Collider>();
			SlotsSounds sounds = Make.Add<SlotsSounds>("Sounds", game);
			// The wins, rewards and reels groups of the sounds object each get named clips.
			sounds.wins.collectWinSound = Make.Clip("collect_win");
			sounds.rewards.getStar = Make.Clip("get_star");
			sounds.rewards.freeSpinsStartSound = Make.Clip("free_spins_start");
			sounds.reels.spinLongerLoop = Make.Clip("spin_longer");
			Make.Add<OtherWindowsManager>("OtherWindows", game);
			// The FreeSpinUI object made here is passed to FreeSpinScene, whose start button sends
			// its message to it.
			FreeSpinScene.Build(Make.Add<FreeSpinUI>("FreeSpinUI", game).gameObject);

			LineHelp(game, "LineHelp", 0, 10);
			LineHelp(game, "LineHelpPage2", 15, 10);
			Make.Add<GamePriceLabel>("MaxBet", game);
			Make.Add<Camera>("Camera", game).gameObject.AddComponent<CameraManager>();
			// Switched off, which leaves Camera as the enabled camera in this scene.
			Make.Add<Camera>("LobbyCamera", game).enabled = false;
			GoldenDragon(game);
		}

		static WinBoxHighlighter WinBoxPrefab()
		{
			GameObject effect = Engine.Prefab("WinBoxEffect");
			// The effect's particles live on a child; the box reaches the effect through its
			// private boxEffectPrefab field.
			GameObject particles = Make.Object("Particles", effect);
			particles.AddComponent<ParticleSystem>();
			particles.AddComponent<WinBoxParticleEffect>().useColor = true;
			particles.AddComponent<OnDisableResetTweens>();
			particles.AddComponent<TweenScale>().enabled = false;

			GameObject box = Engine.Prefab("WinBox");
			box.AddComponent<UISprite>().spriteName = "win_box";
			WinBoxHighlighter highlighter = box.AddComponent<WinBoxHighlighter>();
			Make.Set(highlighter, "boxEffectPrefab", effect);
			return highlighter;
		}

		static ReelSymbol TopSymbolPrefab()
		{
			GameObject prefab = Engine.Prefab("TopSymbol");
			ReelSymbol symbol = prefab.AddComponent<ReelSymbol>();
			symbol.sprite = prefab.AddComponent<UISprite>();
			// The value label, the glow and the lock overlay all start switched off; the burst
			// tween is disabled, with a 0.25 second duration.
			symbol.valueLabel = Make.Label("Value", prefab, "", false);
			symbol.glowTexture = Make.Sprite("Glow", prefab, "glow", false);
			TweenScale burst = prefab.AddComponent<TweenScale>();
			burst.enabled = false;
			burst.duration = 0.25f;
			ReelSymbolLockEffect locks = prefab.AddComponent<ReelSymbolLockEffect>();
			locks.lockOverlay = Make.Sprite("Lock", prefab, "lock", false).gameObject;
			prefab.AddComponent<AnimatedSwapReelSymbol>();
			prefab.AddComponent<AnimatedSpinReelSymbol>();
			return symbol;
		}

		static GameObject FlyerPrefab(string name, string spriteName)
		{
			GameObject prefab = Engine.Prefab(name);
			prefab.AddComponent<UISprite>().spriteName = spriteName;
			// Flyers share this shape: a sprite plus FlyToTarget, differing only in name and
			// sprite.
			prefab.AddComponent<FlyToTarget>();
			return prefab;
		}

		static void LineHelp(GameObject parent, string name, int startLine, int maxLines)
		{
			GameObject blockPrefab = Engine.Prefab("LineHelpBlock");
			LineHelpBlock block = blockPrefab.AddComponent<LineHelpBlock>();
			block.patternLabel = Make.Label("Pattern", blockPrefab);
			LineHelpFactory factory = Make.Add<LineHelpFactory>(name, parent);
			factory.lineBlockPrefab = block;
			factory.startLine = startLine;
			factory.maxLines = maxLines;
		}

		/// <summary>Golden Dragon's orbs, the centre one and one that comes into focus, and its
		/// scatter payout message.</summary>
		static void GoldenDragon(GameObject parent)
		{
			GoldenDragonUI dragon = Make.Add<GoldenDragonUI>("GoldenDragon", parent);
			dragon.centerOrb = Orb("CenterOrb", dragon.gameObject, Color.white);
			// This orb is only a child of the dragon; unlike CenterOrb, no field points to it.
			Orb("Orb", dragon.gameObject, Color.red);

			GoldenDragonMultiplierMessage message = Make.Add<GoldenDragonMultiplierMessage>("ScatterMessage", parent);
			message.effectRoot = Make.Object("Effect", message.gameObject);
			// messageTween is created switched off under Effect, next to the message and glow
			// text.
			message.messageTween = Make.Object("Tween", message.effectRoot, false);
			message.effectMessage = Make.Add<EasyFontTextMesh>("Message", message.effectRoot);
			message.glowEffectMessage = Make.Add<EasyFontTextMesh>("Glow", message.effectRoot);
		}

		static GoldenDragonOrb Orb(string name, GameObject parent, Color color)
		{
			GoldenDragonOrb orb = Make.Add<GoldenDragonOrb>(name, parent);
			orb.target = Make.Sprite("Glow", orb.gameObject, "orb_glow", false).gameObject;
			orb.sprite = Make.Sprite("Sprite", orb.gameObject, "orb");
			orb.sprite.color = color;
			orb.multiplierLabel = Make.Label("Multiplier", orb.gameObject);
			orb.tweenPos = orb.gameObject.AddComponent<TweenPosition>();
			// The tweens hold a move to y 100 and a scale to 1.5 in x and y; both are disabled
			// below.
			orb.tweenPos.to = new Vector3(0f, 100f, 0f);
			orb.tweenScale = orb.gameObject.AddComponent<TweenScale>();
			orb.tweenScale.to = new Vector3(1.5f, 1.5f, 1f);
			orb.tweenPos.enabled = false;
			orb.tweenScale.enabled = false;
			// The chained assignment gives both tweens a duration of 0.5 seconds.
			orb.tweenPos.duration = orb.tweenScale.duration = 0.5f;
			return orb;
		}
	}
}
