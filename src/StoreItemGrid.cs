using UnityEngine;

// This class is to handle data/stuff for Store Grids ONLY
[RequireComponent(typeof(UIGrid))]
public class StoreItemGrid : MonoBehaviour
{
	public StoreItemButton buttonPrefab;
		
	public StoreItemButton[] buttons;
	
	UIGrid grid;
	
	/// <summary>
	/// The grid is cached in Awake so Start can use it; RequireComponent makes sure it exists.
	/// </summary>
	void Awake ()
	{
		grid = GetComponent<UIGrid>();
	}
	
	void Start ()
	{
		// if the Grid already has pre-determined buttons, just return
		if( buttons.Length == 0 )
		{
			// otherwise populate it with dummy backups
			PopulateGrid(new string[]{"slots_credits1", "slots_credits2", "slots_credits3", "slots_credits4", "slots_credits5" }, "credits");
		}
	}
	
	/// <summary>
	/// At most maxNum (5) children are added, however long data is.
	/// </summary>
	void PopulateGrid (string[] data, string itemType)
	{	
		Debug.LogError("Every day I'm populatin'");
		
		int maxNum = 5;
		
		for (int i = 0; i < data.Length; i ++ )
		{
			if( i >= maxNum)
			{
				break;
			}

			GameObject go = NGUITools.AddChild(grid.gameObject, buttonPrefab.gameObject );
			StoreItemButton button = go.GetComponent<StoreItemButton>();
		}
		// The layout is queued for the next grid update rather than done now.
		grid.repositionNow = true;
	}
}
