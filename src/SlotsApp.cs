/*
 * Configures the slots game on top of App: the components it loads and the arguments they get, the
 * selected game and umbrella names, and the shared BSlotsDataHandler exposed through Data.
 * startApp sets the current game, localizes, checks two singletons and creates the NGUI pool. It
 * builds the data handler only on the first start, and a coroutine posts OnDataReady 80 frames
 * later. Each server update posts OnDataReady and OnServerSync, then runs either the initial or
 * the repeat component update.
 */
using Commercialization;
using FacebookComponentV3;
using Kongregate;
using LevelsAndLoyalty;
using PathologicalGames;
using SlotsKongLocalization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using pririto.storage;
using UnityEngine;

using bslots = pririto.bslots;


public class SlotsApp : App
{
	public enum BuildEnvironment { Staging, Production }
	
	public GlobalGameNames.GameNames game;
	public UmbrellaGames.GameNames umbrellaName;

	/// <summary>
	/// Static, so every reader of Data shares one handler; it stays null until the first startApp,
	/// which is why BSlotsDataBind checks it for null before reading.
	/// </summary>
	private static bslots.BSlotsDataHandler bslotsDataHandler;

	public const string PURCHASE_DOUBLER = "Purchase_Doubler";
	public const string NATIVE_CALLBACKS = "NativeCallbacks";
	public const string SPECIALS = "specials";
	public const string SCRAPBOOKS = "scrapbooks";
	private static SlotsApp mInstance;

	/// <summary>
	/// Returns UNKNOWN when the object container has no SlotsApp, while getGame reads the component
	/// directly.
	/// </summary>
	public static GlobalGameNames.GameNames GetStaticGame()
	{
		SlotsApp mainAppComponent = SlotsApp.GetMainGameComponent();
		if (mainAppComponent != null)
		{
			return mainAppComponent.game;
		}
		return GlobalGameNames.GameNames.UNKNOWN;
	}

	public static GlobalGameNames.GameNames getGame()
	{
		return App.ObjectContainer.GetComponent<SlotsApp>().game;
    }
	
	public static UmbrellaGames.GameNames GetUmbrellaGame()
	{
		return App.ObjectContainer.GetComponent<SlotsApp>().umbrellaName;
	}
	
	/// <summary>
	/// Counts every enum value, so UNKNOWN is counted too.
	/// </summary>
	public static int getNumberOfGames()
	{
		return Enum.GetValues(typeof(GlobalGameNames.GameNames)).Length;
	}

	public override bool LogServer
	{
		get
		{
			return true;
		}
	}

	public override List<Type> GameComponents
	{
		get
		{
			return new List<Type>()
			{
				typeof(PurchasesComponent),
				typeof(LocalNotificationsComponent),
				typeof(AdsComponent),
				typeof(DeeplinkComponent),
				typeof(SlotsTrackingComponent),
				typeof(UpdatePromptComponent),
				typeof(FacebookComponent),
				typeof(SlotsNativeLeaderboardsComponent),
				typeof(GooglePlayServicesComponent),
				typeof(ViralComponent),
				typeof(SlotsDailyGoalsComponent),
			};
		}
	}

	public override object[] GameComponentArguments
	{
		get
		{
			return new object[] { App.Config.gameName, NATIVE_CALLBACKS };
		}
	}

	public override Dictionary<string, Type> DataPaths
	{
		get
		{
			return new Dictionary<string, Type>();
		}
	}
	
	public static bslots.BSlotsDataHandler Data
	{
		get {
			
			return bslotsDataHandler;
		}
	}

	public static string GamePathName
	{
		get
		{
			return GetGamePathName();
		}
	}

	public static SlotsApp GetMainGameComponent()
	{
		return App.objectContainer.GetComponent<SlotsApp>();
	}

	public override void OnServerUpdatedData()
	{
		// Data notifications go out before components are updated, so observers refresh first.
		UpdateData();
		// The first server response sets the flag and runs InitialUpdateComponents once; every
		// later response runs UpdateComponents.
		if (App.initialServerCallDone)
		{
			App.UpdateComponents();
		}
		else
		{
			App.initialServerCallDone = true;
			App.InitialUpdateComponents();
		}
	}
	
	static void UpdateData()
	{ 
		// An exception from either post is logged with its stack trace instead of thrown, so
		// OnServerUpdatedData still goes on to update components.
		try
		{	
			NotificationCenter.DefaultCenter.PostNotification(null, "OnDataReady");
			NotificationCenter.DefaultCenter.PostNotification(null, "OnServerSync");
		} 
		catch (Exception e) { D.LogClientError("UpdateData :: " + e.StackTrace, null); }
	}

	public override void startApp()
	{
		GlobalGameNames.currentGame = game;
		
		onI18n();
		
		if ( Monolith.Instance == null )
		{
			D.LogClientError("Error with monolith", null);
		}
		
		if ( MonoSingletonSelfGenerating<BackButtonController>.Instance == null )
		{
			D.LogClientError("Did not find or create the BackButtonController", null);
		}
		// The coroutine and the pool creation both run before the appStarted check, so they happen
		// on each call to startApp.
		StartCoroutine (DeferredDataReady());
		
		nguiPool = PathologicalGames.PoolManager.Pools.Create("DefaultNGUI");
		nguiPool.dontReparent = true;
		
		if (App.appStarted)
		{
			return;
		}
		// Only the first start builds the data handler; later calls keep the existing one.
		App.appStarted = true;
		bslotsDataHandler = new pririto.bslots.BSlotsDataHandler(App.Storage);

	}

	IEnumerator DeferredDataReady()
	{
		// Waits 80 end-of-frame yields before posting, so observers registered during startup,
		// such as BSlotsDataBind labels, still receive OnDataReady.
		for( int i = 0; i < 80; i++ )
		{
			yield return new WaitForEndOfFrame();
		}

		NotificationCenter.DefaultCenter.PostNotification(null, "OnDataReady");
		sendTimer();
	}


	public override void initCustomBackend()
	{
		base.initCustomBackend ();
	}

	public void onI18n()
	{
		// Without a SetLangugeFromOS object in the scene, language setup is skipped and a log
		// message is written.
		SetLangugeFromOS langSetting = FindObjectOfType(typeof(SetLangugeFromOS)) as SetLangugeFromOS;
		if (langSetting == null)
		{
			Debug.Log("Did not find SetLanguageFromOS, not localizing");
			return;
		}
		langSetting.SetupLanguage();
	}

	private static string GetGamePathName()
	{
		return App.Config.gamePathName;
	}

	//adding to fix error upon loading games without game set
	public static GlobalGameNames.GameNames GetGameEnum(string game)
	{
		// Matches the enum member name exactly and case-sensitively; any string with no match,
		// including null, falls back to SLOTS_GENIE.
		foreach(GlobalGameNames.GameNames t in Enum.GetValues(typeof(GlobalGameNames.GameNames)))
		{
			if(t.ToString()==game)
				return t;
		}
		
		return GlobalGameNames.GameNames.SLOTS_GENIE;
	}

}
