// The wheels' part of the game scene: the bonus wheel's manager and button (root "Wheels"), the
// multiplier wheel's manager, and their popups under "Popups", switched off as popups are until
// they are shown, with the big-win collection's info popup.
using UnityEngine;

namespace SlotsHost
{
	public static class WheelScene
	{
		/// <summary>
		/// Builds the Wheels root (the bonus wheel manager and button, and the multiplier wheel
		/// manager), then the bonus wheel, multiplier wheel and big-win info popups under the given
		/// popups object.
		/// </summary>
		public static void Build(GameObject popups)
		{
			GameObject wheels = Make.Object("Wheels");
			BonusWheelManager manager = Make.Add<BonusWheelManager>("BonusWheelManager", wheels);
			// The loop runs over grades and reads colors with the same index, so colors needs at
			// least as many entries as grades. Both have six here, so wedge grade 0 is the yellow
			// one named Jackpot.
			string[] grades = { "Jackpot", "", "", "", "", "" };
			Color[] colors = { Color.yellow, Color.magenta, Color.blue, Color.cyan, Color.green, Color.white };
			manager.wedgeGrades = new BonusWheelManager.WedgeGrade[grades.Length];
			for (int i = 0; i < grades.Length; i++)
			{
				manager.wedgeGrades[i] = new BonusWheelManager.WedgeGrade { uniqueName = grades[i], wedgeColor = colors[i] };
			}
			BonusWheelButton button = Make.Add<BonusWheelButton>("BonusWheelButton", wheels);
			button.countLabel = Make.Label("Count", button.gameObject);
			button.timerLabel = Make.Label("Timer", button.gameObject);
			button.button = Make.Button("Button", button.gameObject);
			button.plusButton = Make.Button("Plus", button.gameObject);
			// The multiplier wheel manager is added with no fields set.
			Make.Add<MultiplierWheelManager>("MultiplierWheelManager", wheels);

			BonusWheelWindow bonusWindow = Make.Add<BonusWheelWindow>("BonusWheelWindow", popups, false);
			// The bonus wheel gets six color presets, one per wedge grade above. The multiplier
			// wheel gets five.
			bonusWindow.wheel = Wheel(bonusWindow.gameObject, 6);
			bonusWindow.spinButton = Make.Button("SpinButton", bonusWindow.gameObject);
			MultiplierWindow(popups);
			BigWinCollectionInfoWindow info = Make.Add<BigWinCollectionInfoWindow>("BigWinInfoWindow", popups, false);
			info.display = Collection(info.gameObject);
		}

		/// <summary>A wheel with presets for its distinct values and a wedge prefab.</summary>
		static SpinnableWheelManager Wheel(GameObject parent, int presets)
		{
			SpinnableWheelManager wheel = Make.Add<SpinnableWheelManager>("Wheel", parent);
			UIRadialGrid grid = Make.Add<UIRadialGrid>("Wedges", wheel.gameObject);
			grid.perfectCircle = true;
			wheel.radialGrid = grid;
			wheel.wedgeHighlight = Make.Sprite("Highlight", wheel.gameObject, "wedge_highlight").gameObject;
			Color[] colors = { Color.yellow, Color.red, Color.magenta, Color.blue, Color.green, Color.white };
			wheel.wedgeColorPresetList = new SpinnableWheelManager.WedgeColorPreset[presets];
			for (int i = 0; i < presets; i++)
			{
				// The index wraps with i % colors.Length. With six presets each gets a different
				// color; with five, white goes unused; a seventh preset would be yellow again.
				wheel.wedgeColorPresetList[i] = new SpinnableWheelManager.WedgeColorPreset { wedgeColor = colors[i % colors.Length] };
			}
			// The wedge is its own prefab object, holding an amount label and three sprites. It is
			// handed to the wheel as wedgeObject rather than made a child of it.
			GameObject wedge = Engine.Prefab("Wedge");
			WheelWedgeData data = wedge.AddComponent<WheelWedgeData>();
			data.amountLabel = Make.Label("Amount", wedge);
			data.wedgeSprite = Make.Sprite("Sprite", wedge, "wedge");
			data.wedgeFrame = Make.Sprite("Frame", wedge, "wedge_frame");
			data.wedgeJackpot = Make.Sprite("Jackpot", wedge, "wedge_jackpot");
			wheel.wedgeObject = wedge;
			return wheel;
		}

		/// <summary>
		/// Builds the multiplier window with a five-preset wheel and two sub-popups, the spin popup
		/// and the purchase popup, plus a collection display, light animations and a falling coins
		/// particle system.
		/// </summary>
		static void MultiplierWindow(GameObject popups)
		{
			MultiplierWheelWindow window = Make.Add<MultiplierWheelWindow>("MultiplierWheelWindow", popups, false);
			GameObject go = window.gameObject;
			window.spinnableWheel = Wheel(go, 5);
			window.winAmountText = Make.Label("WinAmountText", go);
			window.purchaseText = Make.Label("PurchaseText", go);

			// One object is both stored as wheelSpinPopup and used as the parent of the spin
			// popup's labels and buttons.
			GameObject spin = window.wheelSpinPopup = Make.Object("SpinPopup", go);
			window.winTypeText = Make.Label("WinType", spin);
			// The TickUpLabel is added on the WinAmount label's own object, and its label field is
			// set to that same UILabel.
			window.winAmountCountup = Make.Label("WinAmount", spin).gameObject.AddComponent<TickUpLabel>();
			window.winAmountCountup.label = window.winAmountCountup.GetComponent<UILabel>();
			window.multiplyYourWinTypeText = Make.Label("MultiplyYourWin", spin);
			window.multiplyYourText = Make.Label("MultiplyYour", spin);
			window.featureToMultiplyText = Make.Label("Feature", spin);
			window.leftSpinsCounterText = Make.Label("SpinsLeft", spin);
			window.spinButton = Make.Button("SpinButton", spin);
			window.cancelButton = Make.Button("CloseButton", spin);
			// The cancel button's CloseOnClick targets the whole window, not only the spin popup.
			// closePurchaseButton gets no click component here.
			window.cancelButton.AddComponent<CloseOnClick>().window = go;

			GameObject purchase = window.wheelPurchasePopup = Make.Object("PurchasePopup", go);
			window.purchaseDescriptionText = Make.Label("Description", purchase);
			window.packageCreditsAmountText = Make.Label("Credits", purchase);
			window.packagePriceText = Make.Label("Price", purchase);
			window.purchaseButton = Make.Button("BuyButton", purchase);
			window.purchaseButton.AddComponent<ButtonOpenStore>();
			window.closePurchaseButton = Make.Button("ClosePurchase", purchase);

			// This window and the big-win info popup each get their own collection display
			// instance, built by the same Collection method.
			window.collectionDisplay = Collection(go);
			window.lightEffects = Make.Add<LightEffects>("Lights", go);
			window.lightEffects.lights = new[] { Make.Add<Animation>("Light1", window.lightEffects.gameObject), Make.Add<Animation>("Light2", window.lightEffects.gameObject) };
			window.fallingCoinsEffect = Make.Add<ParticleSystem>("FallingCoins", go);
		}

		/// <summary>
		/// Makes six labels, Milestone1 to Milestone6. BigWinCollectionDisplay.updateUI writes
		/// threshold i into label i, so label 0 shows the first milestone.
		/// </summary>
		static BigWinCollectionDisplay Collection(GameObject parent)
		{
			BigWinCollectionDisplay display = Make.Add<BigWinCollectionDisplay>("Collection", parent);
			display.machineLabel = Make.Label("Machine", display.gameObject);
			display.bigWinLabel = Make.Label("BigWin", display.gameObject);
			display.thresholdLabels = new UILabel[6];
			for (int i = 0; i < 6; i++)
			{
				display.thresholdLabels[i] = Make.Label("Milestone" + (i + 1), display.gameObject);
			}
			return display;
		}
	}
}
