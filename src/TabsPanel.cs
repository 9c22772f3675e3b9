using UnityEngine;

public class TabsPanel : MonoBehaviour
{
	/// <summary>
	/// The buttons must sit in order inside their parent for the tabs to act as a group.
	/// </summary>
	public UICheckbox[]	tabsButtons;

	// This script/class makes it simpler to handle simple tab swtiching
	// OnTabButtonClicked receives the sender automatically (via UIbutton's arugments)
	
	// IMPORTANT! for the tab groups to act together as a group, the buttons must be in order inside their parent
	
	public void Start ()
	{	
		// Start adds the listeners each time it runs, and it is public, so calling it again adds
		// the handler twice.
		for( int s = 0; s < tabsButtons.Length; s++ )
		{	
			// When one of our checkboxes is clicked, execute callback
			UIEventListener.Get(tabsButtons[s].gameObject).onClick += OnTabButtonClicked;
		}
	}
	
	private void OnTabButtonClicked( GameObject sender )
	{		
	}
}
