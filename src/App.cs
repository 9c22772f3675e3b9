using System;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using pririto.storage;
using UnityEngine;

/// <summary>
/// The application root on the app object. Awake loads the shipped settings, the player and the
/// storage; Start starts the backend, whose answers reach OnServerUpdatedData, and then the game.
/// </summary>
public class App : MonoBehaviour
{
	public static GameObject objectContainer;
	public static bool initialServerCallDone;
	public static bool appStarted;

	private static AppConfig config;
	private static Player player;
	private static StorageManager storage;
	private static PurchasesService purchases;

	protected SpawnPool nguiPool;

	public static AppConfig Config
	{
		get
		{
			if (config == null)
			{
				config = AppConfig.Load();
			}
			return config;
		}
	}

	public static GameObject ObjectContainer
	{
		get { return objectContainer; }
	}

	public static Player Player
	{
		get
		{
			if (player == null)
			{
				player = Player.Load();
			}
			return player;
		}
	}

	public static StorageManager Storage
	{
		get
		{
			if (storage == null)
			{
				storage = new StorageManager();
			}
			return storage;
		}
	}

	public static PurchasesService Purchases
	{
		get
		{
			if (purchases == null)
			{
				purchases = new PurchasesService();
			}
			return purchases;
		}
	}

	public virtual bool LogServer
	{
		get { return false; }
	}

	public virtual List<Type> GameComponents
	{
		get { return new List<Type>(); }
	}

	public virtual object[] GameComponentArguments
	{
		get { return new object[0]; }
	}

	/// <summary>
	/// Server data keys whose answer is turned into a model of that type before it is stored, besides
	/// "knobs", which is always a KnobsModel.
	/// </summary>
	public virtual Dictionary<string, Type> DataPaths
	{
		get { return new Dictionary<string, Type>(); }
	}

	private void Awake()
	{
		objectContainer = gameObject;
		DontDestroyOnLoad(gameObject);
		config = AppConfig.Load();
		player = Player.Load();
		storage = new StorageManager();
	}

	private void Start()
	{
		initCustomBackend();
		startApp();
	}

	public virtual void initCustomBackend()
	{
		StartCoroutine(SyncWithServer());
	}

	private IEnumerator SyncWithServer()
	{
		// The server answers after the request went out, never within the same frame.
		yield return null;
		GameServer.Sync(OnServerAnswer);
	}

	private void OnServerAnswer(Dictionary<string, object> data)
	{
		if (data != null)
		{
			Dictionary<string, Type> models = DataPaths;
			models["knobs"] = typeof(KnobsModel);
			foreach (KeyValuePair<string, object> entry in data)
			{
				Type model;
				Storage.setData(entry.Key, models.TryGetValue(entry.Key, out model) ? Activator.CreateInstance(model, entry.Value) : entry.Value);
			}
		}
		OnServerUpdatedData();
	}

	public virtual void OnServerUpdatedData()
	{
		if (initialServerCallDone)
		{
			UpdateComponents();
			return;
		}
		initialServerCallDone = true;
		InitialUpdateComponents();
	}

	public virtual void startApp()
	{
		appStarted = true;
	}

	/// <summary>
	/// Adds each game component to the app object once, hands them their arguments, and gives the
	/// button log its tracker.
	/// </summary>
	public static void InitialUpdateComponents()
	{
		App app = objectContainer.GetComponent<App>();
		foreach (Type type in app.GameComponents)
		{
			if (objectContainer.GetComponent(type) == null)
			{
				objectContainer.AddComponent(type);
			}
		}
		objectContainer.SendMessage("InitComponent", app.GameComponentArguments, SendMessageOptions.DontRequireReceiver);
		UIButtonLogManager.Init(new Tracker());
	}

	public static void UpdateComponents()
	{
		objectContainer.SendMessage("UpdateComponent", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Sends the start of the session to the server, when the app logs to it.
	/// </summary>
	protected void sendTimer()
	{
		if (LogServer)
		{
			GameServer.Post("session_start", DateTimeCheat.UtcNow.ToString("o"));
		}
	}
}
