// The free-spin windows as prefabs: all of them in the folder that FreeSpinUI's folder loader
// reads (Resources/prefabs/FreeSpinUI), and a MachineTypeDefinition naming the windows of each
// machine type that has one (the others fall back to the folder).
using System.Collections.Generic;
using UnityEngine;

namespace SlotsHost
{
	public static class FreeSpinScene
	{
		/// <summary>
		/// Every window is registered in prefabs/FreeSpinUI. The list of six common windows is
		/// shared by all the definitions, and each machine type below adds its own windows after
		/// them.
		/// </summary>
		public static void Build(GameObject freeSpinUI)
		{
			List<GameObject> common = new List<GameObject> { StartBar(freeSpinUI), StatusBar(), Results(), FlyingStars(), Message(), BonusStars() };
			GameObject fiveStarFill = Window<FiveStarFillBar>("FiveStarFill").gameObject;
			GameObject chooseABonus = Window<ChooseABonus>("ChooseABonus").gameObject;
			GameObject atlantisResults = AtlantisResults();
			GameObject battleArena = Window<UIBattleArena>("BattleArena").gameObject;
			GameObject respinStreak = RespinStreak();
			// A standalone locked-symbols window, separate from the one nested inside the status
			// bar.
			GameObject lockedSymbols = LockedSymbols(null);
			GameObject wildRespin = WildRespin();
			// This window exists only in the folder; no definition lists it.
			Window<BirthdayPartyChoiceSelection>("BirthdayParty");

			// Machine types that get no Definition call here have no definition prefab.
			Definition(SlotMachine.MachineType.FiveStar, common, fiveStarFill, chooseABonus);
			Definition(SlotMachine.MachineType.AtlantisCity, common, atlantisResults, battleArena);
			Definition(SlotMachine.MachineType.Casino, common, respinStreak);
			Definition(SlotMachine.MachineType.Pits, common, respinStreak);
			Definition(SlotMachine.MachineType.Plato, common, lockedSymbols);
			Definition(SlotMachine.MachineType.FlamingPhoenix, common, lockedSymbols);
			Definition(SlotMachine.MachineType.Starburst, common, wildRespin);
		}

		static void Definition(SlotMachine.MachineType type, List<GameObject> common, params GameObject[] own)
		{
			// The prefab is named after the type, for example FiveStarDefinition, and registered
			// under prefabs/MachineTypeDefinitions/FiveStar.
			GameObject prefab = Engine.Prefab(type + "Definition");
			MachineTypeDefinition definition = prefab.AddComponent<MachineTypeDefinition>();
			// The common windows come first in the list, followed by the type's own windows.
			definition.freeSpinUIPrefabs.AddRange(common);
			definition.freeSpinUIPrefabs.AddRange(own);
			Make.Resource("prefabs/MachineTypeDefinitions/" + type, prefab);
		}

		/// <summary>A window prefab in the free-spin folder, switched off.</summary>
		static T Window<T>(string name) where T : Component
		{
			// The window is the prefab itself, registered under its name in the free-spin folder.
			GameObject prefab = Make.Resource("prefabs/FreeSpinUI/" + name, Engine.Prefab(name));
			prefab.SetActive(false);
			return prefab.AddComponent<T>();
		}

		/// <summary>The start window darkens the reels while it is up; its button starts the free spins.</summary>
		static GameObject StartBar(GameObject freeSpinUI)
		{
			FreeSpinStartBar bar = Window<FreeSpinStartBar>("StartBar");
			bar.gameObject.AddComponent<DarkenReelsOnActivate>();
			bar.spinsStartLabel = Make.Label("Label", bar.gameObject);
			// A click on StartButton sends OnStartFreeSpinPressed to the FreeSpinUI object that
			// Build was given.
			MessageOnClick start = Make.Button("StartButton", bar.gameObject).AddComponent<MessageOnClick>();
			start.target = freeSpinUI;
			start.message = "OnStartFreeSpinPressed";
			return bar.gameObject;
		}

		static GameObject StatusBar()
		{
			FreeSpinStatusBar bar = Window<FreeSpinStatusBar>("StatusBar");
			GameObject go = bar.gameObject;
			go.AddComponent<UIPanel>();
			// The tween starts disabled; it holds a move to y 200 over 0.3 seconds.
			TweenPosition hide = go.AddComponent<TweenPosition>();
			hide.enabled = false;
			hide.to = new Vector3(0f, 200f, 0f);
			hide.duration = 0.3f;
			bar.spinHUDTween = hide;
			bar.spinsRemainingLabel = Make.Label("Remaining", go);
			// The total-won field is a TickUpLabel on the TotalWon object, and the next line
			// points it at that same object's UILabel.
			bar.spinsTotalWonLabel = Make.Label("TotalWon", go).gameObject.AddComponent<TickUpLabel>();
			bar.spinsTotalWonLabel.label = bar.spinsTotalWonLabel.GetComponent<UILabel>();
			bar.freeSpin2XLabel = Make.Label("Label", Make.Object("Multiplier2x", go), "2X");
			bar.freeSpin3XLabel = Make.Label("Label", Make.Object("Multiplier3x", go), "3X");
			bar.freeSpinCoinDestination = Make.Object("CoinDestination", go);
			// This indicator is nested inside the status bar and starts switched off.
			bar.freeSpinLockedSymbols = LockedSymbols(go).GetComponent<FreeSpinLockedSymbolsIndicator>();
			// The classic badge sets no machine types; the five-star badge lists only FiveStar.
			Make.Sprite("ClassicBadge", go, "classic").gameObject.AddComponent<FreeSpinUIElement>();
			Make.Sprite("FiveStarBadge", go, "five_star").gameObject.AddComponent<FreeSpinUIElement>().machineType = new List<SlotMachine.MachineType> { SlotMachine.MachineType.FiveStar };
			return go;
		}

		static GameObject Results()
		{
			FreeSpinResults results = Window<FreeSpinResults>("Results");
			results.spinsResultsLabel = Make.Label("Label", results.gameObject);
			// Here continueButton holds the UIButton component, whereas AtlantisResults stores the
			// button's GameObject.
			results.continueButton = Make.Button("Continue", results.gameObject).GetComponent<UIButton>();
			return results.gameObject;
		}

		static GameObject FlyingStars()
		{
			FreeSpinFlyingStarsPanel panel = Window<FreeSpinFlyingStarsPanel>("FlyingStars");
			panel.flyingStarMidPoint = Make.Object("MidPoint", panel.gameObject);
			return panel.gameObject;
		}

		static GameObject Message()
		{
			WinMessage message = Window<WinMessage>("Message");
			message.messageLabel = message.gameObject.AddComponent<UILabel>();
			return message.gameObject;
		}

		static GameObject BonusStars()
		{
			BonusStarsBar bar = Window<BonusStarsBar>("BonusStars");
			bar.stars = new[] { Make.Sprite("Star1", bar.gameObject, "star").gameObject, Make.Sprite("Star2", bar.gameObject, "star").gameObject, Make.Sprite("Star3", bar.gameObject, "star").gameObject };
			return bar.gameObject;
		}

		static GameObject AtlantisResults()
		{
			AtlantisCityResults results = Window<AtlantisCityResults>("AtlantisResults");
			results.atlantasTotalBonusCount = Make.Label("BonusCount", results.gameObject);
			results.atlantasTotalBonusValue = Make.Label("BonusValue", results.gameObject);
			results.continueButton = Make.Button("Continue", results.gameObject);
			return results.gameObject;
		}

		static GameObject RespinStreak()
		{
			RespinStreakMessage message = Window<RespinStreakMessage>("RespinStreak");
			// The message label sits on the window itself, and the particle system on a child.
			message.messageLabel = message.gameObject.AddComponent<UILabel>();
			message.lockedParticle = Make.Add<ParticleSystem>("LockedParticle", message.gameObject);
			return message.gameObject;
		}

		/// <summary>The locked-symbols indicator: a window of its own, or a part of the status bar.</summary>
		static GameObject LockedSymbols(GameObject statusBar)
		{
			// With no status bar, the indicator is a window in the folder; with one, it is a
			// switched-off child of the bar.
			FreeSpinLockedSymbolsIndicator indicator = statusBar == null ? Window<FreeSpinLockedSymbolsIndicator>("LockedSymbols") : Make.Add<FreeSpinLockedSymbolsIndicator>("LockedSymbols", statusBar, false);
			indicator.numberOfSymbolsPanel = Make.Object("SymbolsPanel", indicator.gameObject);
			// The locked label sits under SymbolsPanel, while the respin counter is a direct child
			// of the indicator.
			indicator.lockedLabel = Make.Label("Locked", indicator.numberOfSymbolsPanel);
			indicator.counterLabel = Make.Label("Respins", indicator.gameObject);
			return indicator.gameObject;
		}

		static GameObject WildRespin()
		{
			WildReSpinPopup popup = Window<WildReSpinPopup>("WildRespin");
			// The particle effect is a child of the popup.
			popup.effect = Make.Add<ParticleSystem>("Effect", popup.gameObject);
			return popup.gameObject;
		}
	}
}
