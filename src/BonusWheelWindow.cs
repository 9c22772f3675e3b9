using System;
using UnityEngine;

/// <summary>
/// The bonus wheel popup: its wedges come from the economy's bonus wheel in the colours of
/// BonusWheelManager's grades; a spin uses one of the player's spins and pays the wedge it lands on.
/// </summary>
public class BonusWheelWindow : ConnectionlessPopupSingleton<BonusWheelWindow>
{
	private const string TEXT_FORMAT = "{0:#,##0}";

	public SpinnableWheelManager wheel;
	public GameObject spinButton;
	private bool built;

	public bool IsSpinning
	{
		get { return wheel != null && wheel.isSpinning; }
	}

	void Awake()
	{
		UIEventListener.Get(spinButton).onClick += OnSpinClicked;
		wheel.onPunchComplete += OnSpinEnd;
		this.AddEventListener("ReturnToMainWheelScreen", BonusWheelManager.Instance.gameObject, OnReturnToMainWheelScreen);
	}

	/// <summary>
	/// After a purchase the store that was opened in front of the wheel goes.
	/// </summary>
	private void OnReturnToMainWheelScreen(IEventObject e)
	{
		StoreViewUI store = StoreViewUI.GetInstance();
		if (store != null)
		{
			NGUITools.SetActive(store.gameObject, false);
		}
	}

	void OnEnable()
	{
		// The plus button asks for the store before the wheel.
		if (BonusWheelManager.Instance.openStoreFirst)
		{
			BonusWheelManager.Instance.openStoreFirst = false;
			StoreViewUI store = StoreViewUI.GetInstance();
			if (store != null)
			{
				NGUITools.SetActive(store.gameObject, true);
			}
		}
	}

	/// <summary>
	/// Lays the wheel out, the first time, and gives the wedges their values and grade colours.
	/// </summary>
	public void PrepareWheel()
	{
		wheel.wedgeColorPresetList = Array.ConvertAll(BonusWheelManager.Instance.wedgeGrades, grade => new SpinnableWheelManager.WedgeColorPreset
		{
			value = grade.value,
			uniqueName = grade.uniqueName,
			textColor = grade.textColor,
			effectColor = grade.effectColor,
			wedgeColor = grade.wedgeColor,
			frameColor = grade.frameColor
		});
		decimal[] values = Economy.bonusWheel.ToArray();
		if (!built)
		{
			built = true;
			wheel.Initialize(values, TEXT_FORMAT);
		}
		else
		{
			wheel.UpdateData(values, TEXT_FORMAT);
		}
	}

	private void OnSpinClicked(GameObject sender)
	{
		BonusWheelManager manager = BonusWheelManager.Instance;
		if (IsSpinning || manager.NumberOfSpins < 1)
		{
			return;
		}
		manager.RemoveSpins(1);
		wheel.Spin(UnityEngine.Random.Range(0, Economy.bonusWheel.Count));
	}

	private void OnSpinEnd()
	{
		App.Player.AddCredits(wheel.getLastWedgeValue());
		App.Player.SaveState();
	}
}
