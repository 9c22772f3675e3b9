// The scene helpers (root "Helpers"): an object for each helper script of the game with what its
// inspector references, the window queue and the logged buttons.
using UnityEngine;

namespace SlotsHost
{
	public static class HelperScene
	{
		public static void Build()
		{
			// Every helper hangs under the single root Helpers.
			GameObject helpers = Make.Object("Helpers");

			ActivateBasedOnScreenOrientation orientation = Make.Add<ActivateBasedOnScreenOrientation>("Orientation", helpers);
			// Each orientation gets a single sprite child.
			orientation.landscape = new[] { Make.Sprite("Landscape", orientation.gameObject, "landscape_frame").gameObject };
			orientation.portrait = new[] { Make.Sprite("Portrait", orientation.gameObject, "portrait_frame").gameObject };

			ActivateGameObjectOnStartup startup = Make.Add<ActivateGameObjectOnStartup>("Startup", helpers);
			// Both objects start switched off.
			startup.activateGameObject = new[] { Make.Object("Banner", startup.gameObject, false), Make.Object("Badge", startup.gameObject, false) };

			ActivateSequence sequence = Make.Add<ActivateSequence>("Sequence", helpers);
			// Three child steps, in order; the flag below tells the sequence to switch itself off
			// once it finishes.
			sequence.gameObjects = new[] { Make.Object("Step1", sequence.gameObject), Make.Object("Step2", sequence.gameObject), Make.Object("Step3", sequence.gameObject) };
			sequence.deactivateSelfWhenFinished = true;

			Make.Add<AnimateIntermittently>("Intermittent", helpers).gameObject.AddComponent<Animation>();
			FiveOfAKind fiveOfAKind = Make.Add<FiveOfAKind>("FiveOfAKind", helpers);
			fiveOfAKind.blast = Make.Add<ParticleSystem>("Blast", fiveOfAKind.gameObject);

			GameObject moved = Make.Object("Moved", helpers);
			// With Helpers at the origin, (10,20,0) local to Moved is (110,20,0) in world space,
			// so the Local and World objects end up in different places.
			moved.transform.localPosition = new Vector3(100f, 0f, 0f);
			Make.Add<SetPositionOnAwake>("Local", moved).position = new Vector3(10f, 20f, 0f);
			SetPositionOnAwake world = Make.Add<SetPositionOnAwake>("World", moved);
			world.position = new Vector3(10f, 20f, 0f);
			world.localPosition = false;

			GameObject tilted = Make.Object("Tilted", helpers);
			tilted.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 30f));
			// The parent's 30 degrees about z plus the child's own 15 degrees put Aligned at 45
			// degrees in the world.
			Make.Add<AlwaysAlignToCamera>("Aligned", tilted).transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 15f));

			Make.Add<HideBasedOnGameMode>("HideOnTumble", helpers);
			HideBasedOnGameMode hideOnFiveStar = Make.Add<HideBasedOnGameMode>("HideOnFiveStar", helpers);
			// HideOnTumble keeps the default flags; this object flips both.
			hideOnFiveStar.hideIfTumbler = false;
			hideOnFiveStar.hideIfFiveStar = true;

			TabsPanel tabs = Make.Add<TabsPanel>("Tabs", helpers);
			tabs.tabsButtons = new UICheckbox[3];
			for (int i = 0; i < tabs.tabsButtons.Length; i++)
			{
				UICheckbox tab = Make.Add<UICheckbox>("Tab" + (i + 1), tabs.gameObject);
				tab.gameObject.AddComponent<Collider>();
				// All three tabs share the panel as their radio root, forming one group; only the
				// first starts checked with its check sprite shown.
				tab.radioButtonRoot = tabs.transform;
				tab.checkSprite = Make.Sprite("Check", tab.gameObject, "check", i == 0).gameObject;
				tab.isChecked = i == 0;
				tabs.tabsButtons[i] = tab;
			}

			GameObject logged = Make.Object("LoggedButtons", helpers);
			// Each logged button gets a collider so it can be clicked.
			Make.Add<UIButtonLog>("PlayButton", logged).gameObject.AddComponent<Collider>();
			Make.Add<UIButtonLog>("ShopButton", logged).gameObject.AddComponent<Collider>();

			WindowsManager windows = Make.Add<WindowsManager>("Windows", helpers);
			for (int i = 1; i <= 3; i++)
			{
				// Three window labels, each made switched off.
				Make.Label("Window" + i, windows.gameObject, "WINDOW " + i, false);
			}
		}
	}
}
