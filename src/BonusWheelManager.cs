/*
 * Runs the bonus wheel's spin counts and its periodic free spin. OnEnable loads the counts from
 * player properties and PlayerPrefs, builds the wedge grades from the economy wheel, and prepares
 * the wheel window. Every frame, Update recomputes the countdown and, once a full interval has
 * passed since the last reset and the wheel is not spinning, grants one free spin, saves and
 * schedules notifications. Spin changes are broadcast as "BonusWheelUpdateUI" and persisted
 * through SaveData. The free spin lives in PlayerPrefs, apart from the purchased spins in player
 * properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class BonusWheelManager : MonoBehaviour
{
#region Statics

const string ONE_FREE_SPIN_KEY = "wheel_free_spin";

#endregion


#region Public Fields

	/// <summary>
	/// One display grade per distinct wheel value, matched by value in GetGradeIndexFromValue.
	/// </summary>
	[Serializable]
	public class WedgeGrade
	{
		public float value;
		public string uniqueName = string.Empty;
		public Color textColor = Color.white;
		public Color effectColor = Color.white;
		public Color wedgeColor = Color.white;
		public Color frameColor = Color.white;
	}
	public WedgeGrade[] wedgeGrades;

	public bool queueTheWindow = true;

	public bool autoShowWindowAfterReset;

	/// <summary>
	/// OpenStore window first when opening up
	/// </summary>
	public bool openStoreFirst;


#endregion


#region Private Fields

	//-variables-----------------------------
	bool canReset;
	/// <summary>
	/// Start of the current interval; the countdown and the reset check both measure from it.
	/// </summary>
	DateTime lastResetTime;
	System.TimeSpan remaining;
	int numberOfSpins;
	int oneFreeSpin;

	//-statics-------------------------------
	static bool hasShownWindow;
	/// <summary>
	/// Static, so the jackpot wedge state is shared across instances.
	/// </summary>
	static bool hasPurchasedJP;

#endregion


#region Public Properties

	private static BonusWheelManager _instance = null;
	/// <summary>
	/// Looks the manager up in the scene once and caches it; it stays null when there is none.
	/// </summary>
	public static BonusWheelManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (BonusWheelManager)FindObjectOfType(typeof(BonusWheelManager));
			}
			return _instance;
		}
	}

	public static bool GameHasBonusWheel
	{
		get
		{
			if (SlotsApp.getGame() == GlobalGameNames.GameNames.NANACAT)
			{
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Hours are not padded and days are not shown, so 1 h 5 min 3 s reads "1:05:03".
	/// </summary>
	public string TimerMessage
	{
		get
		{
			return remaining.Hours + ":" + remaining.Minutes.ToString("00") + ":" + remaining.Seconds.ToString("00");
		}
	}

	public bool HasPurchasedJackpotWedge { get { return hasPurchasedJP; } }

	public bool ResetToggle { get; set; }

	/// <summary>
	/// Reads the persisted counts, so it works without a manager in the scene.
	/// </summary>
	public static int NumberOfSpinsStatic
	{
		get
		{
			return App.Player.Properties.wheel_spins + PlayerPrefs.GetInt(ONE_FREE_SPIN_KEY, 0);
		}
	}

	public int NumberOfSpins
	{
		get
		{
			return numberOfSpins + oneFreeSpin;
		}
	}

#endregion

	/// <summary>
	/// Uses the persisted last spin time; the result is negative once the spin is due.
	/// </summary>
	public static System.TimeSpan GetTimeUntilNextBonusWheelSpin()
	{
		return App.Player.Properties.last_wheel_spin.AddSeconds(Economy.getPeriodicIntervalSeconds()) - DateTimeCheat.UtcNow;
	}

#region Unity Functions

	//--------------------------------
	void OnEnable()
	{
		LoadData();
		InitializeWheelGrades();
		ConnectionlessPopupSingleton<BonusWheelWindow>.Instance.PrepareWheel();
	}

	//--------------------------------
	void Update()
	{
		remaining = lastResetTime.AddSeconds(Economy.getPeriodicIntervalSeconds()) - DateTimeCheat.UtcNow;

		// Sets a flag instead of resetting at once, so a reset that comes due during a spin waits
		// until the spin ends.
		if ((DateTimeCheat.UtcNow - lastResetTime).TotalSeconds >= Economy.getPeriodicIntervalSeconds())
		{
			canReset = true;
		}

		// Editor-only key that forces a reset.
		if (Input.GetKeyDown("9") && Application.isEditor)
		{
			canReset = true;
		}

		if (canReset && !ConnectionlessPopupSingleton<BonusWheelWindow>.Instance.IsSpinning)
		{
			canReset = false;
			Reset();
		}
	}
	#endregion


#region Public Methods

	//--------------------------------
	public void RemoveSpins(int v)
	{
		// The free spin is used first and the amount is then ignored. Example: free 1 and spins 3,
		// RemoveSpins(1) leaves free 0 and spins 3.
		if (oneFreeSpin > 0)
		{
			oneFreeSpin = 0;
		}
		else
		{
			numberOfSpins -= v;
		}
		SendUpdateUI();
		SaveData();
	}

	//--------------------------------
	public void AddSpins(int v)
	{
		numberOfSpins += v;
		SendUpdateUI();
		SaveData();
	}

	//--------------------------------
	/// <summary>
	/// For when we buy the wheel spin in the store; a running manager counts them too, so its
	/// next save keeps them.
	/// </summary>
	public static void AddSpinsToPlayerData(int number)
	{
		App.Player.Properties.wheel_spins += number;
		App.Player.SaveState();
		if (Instance != null)
		{
			Instance.numberOfSpins += number;
			Instance.SendUpdateUI();
		}
	}

	//--------------------------------
	public void JackpotWedgePurchased()
	{
		hasPurchasedJP = true;
		InitializeWheelGrades();
		ConnectionlessPopupSingleton<BonusWheelWindow>.Instance.PrepareWheel();
		SendUpdateUI();
		EventExtension.DispatchEvent(this.gameObject, "ReturnToMainWheelScreen");
		SaveData();
	}

	//--------------------------------
	public void SpinsPurchased()
	{
		EventExtension.DispatchEvent(this.gameObject, "ReturnToMainWheelScreen");
	}

	//--------------------------------
	public void InitializeWheelGrades()
	{
		// Sorts the wheel values from high to low and removes adjacent duplicates; for example
		// 100, 500, 100, 1000 becomes 1000, 500, 100. There must be at least as many wedge grades
		// as distinct values.
		Economy.constructBonusWheel();

		List<decimal> sorted = new List<decimal>(Economy.bonusWheel);
		Comparison<decimal> sortingFunction = (decimal x, decimal y) => y.CompareTo(x);
		sorted.Sort(sortingFunction);

		int i = 0;
		while (i < sorted.Count)
		{
			if (i + 1 > sorted.Count - 1)
			{
				break;
			}

			if (sorted[i] == sorted[i + 1])
			{
				sorted.RemoveAt(i);
			}
			else
			{
				i += 1;
			}
		}

		for (int j = 0; j < sorted.Count(); j++)
		{
			// int.Parse on the decimal's string needs whole numbers; a value such as 100.5 throws.
			wedgeGrades[j].value = int.Parse(sorted[j].ToString());
		}
	}

	/// <summary>
	/// Uses the same integer conversion as the grades; returns -1 when no grade matches.
	/// </summary>
	public int GetGradeIndexFromValue(decimal val)
	{
		int v = int.Parse(val.ToString());
		for (int i = 0; i < wedgeGrades.Length; i++)
		{
			if (v == wedgeGrades[i].value)
			{
				return i;
			}
		}
		return -1;
	}

	#endregion













#region Private Methods

	//--------------------------------
	private void Reset()
	{
		// The reset time starts the next interval.
		lastResetTime = DateTimeCheat.UtcNow;

		// Set rather than added, so no more than one free spin is held.
		oneFreeSpin = 1;

		if (autoShowWindowAfterReset && !hasShownWindow)
		{
			hasShownWindow = true;
		}
		InitializeWheelGrades();
		ConnectionlessPopupSingleton<BonusWheelWindow>.Instance.PrepareWheel();
		SendUpdateUI();
		SaveData();
		SchedulePushNotifications();
	}

	//--------------------------------
	private void SendUpdateUI()
	{
		EventExtension.DispatchEvent(this.gameObject, "BonusWheelUpdateUI");
	}

	/// <summary>
	/// Queues the window through the popup manager, or turns the window on directly when queueing
	/// is off.
	/// </summary>
	public void QueShowWindow()
	{
		if (queueTheWindow)
		{
			ConnectionlessPopupManager.EnableWindow<BonusWheelWindow>(128, true);
		}
		else
		{
			MonoBehaviour window = ConnectionlessPopupManager.GetWindow<BonusWheelWindow>();
			NGUITools.SetActive(window.gameObject, true);
		}
	}

	//--------------------------------
	void SaveData()
	{
		// The free spin goes to PlayerPrefs, while purchased spins, the reset time and the jackpot
		// flag go to player properties. The daily credits time is set to the same reset time.
		PlayerPrefs.SetInt(ONE_FREE_SPIN_KEY, oneFreeSpin);

		App.Player.Properties.SaveJackpotWedgePurchase(hasPurchasedJP ? 1 : 0);
		App.Player.Properties.SaveWheelSpins(numberOfSpins, lastResetTime);
		App.Player.last_daily_credits = lastResetTime;
		App.Player.SaveState();

		NotificationCenter.DefaultCenter.PostNotification(this, "OnBonusCollected");
	}

	//--------------------------------
	void LoadData()
	{
		// Any positive count of jackpot wedges marks the wedge as purchased.
		hasPurchasedJP = App.Player.Properties.twoJackpotWedges > 0;
		oneFreeSpin = PlayerPrefs.GetInt(ONE_FREE_SPIN_KEY, 0);

		lastResetTime = App.Player.Properties.last_wheel_spin;
		numberOfSpins = App.Player.Properties.wheel_spins;
	}


	/// <summary>
	/// Replaces the pending bonus notifications with two, one and two intervals from now, each plus
	/// 5 seconds; an interval of 3600 gives 3605 s and 7205 s. Errors are logged, not rethrown.
	/// </summary>
	public void SchedulePushNotifications()
	{
		try
		{
			pririto.plugins.LocalNotificationsPlugin.KillNotification(pririto.plugins.NotificationType.BONUS_CREDITS);
			int theTimeWhenNextAppears = Economy.getPeriodicIntervalSeconds();
			pririto.plugins.LocalNotificationsPlugin.PostNotification(pririto.plugins.NotificationType.BONUS_CREDITS, DateTime.UtcNow.AddSeconds(theTimeWhenNextAppears + 5), null, null);
			pririto.plugins.LocalNotificationsPlugin.PostNotification(pririto.plugins.NotificationType.BONUS_CREDITS, DateTime.UtcNow.AddSeconds((theTimeWhenNextAppears * 2) + 5), null, null);
		}
		catch (Exception ex)
		{ 
			Debug.LogError("Exception while pushing bonus spin notifications: " + ex.Message + ", " + ex.StackTrace);
		}
	}

	#endregion

}
