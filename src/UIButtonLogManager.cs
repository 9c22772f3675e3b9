/*
 * Turns button registrations into tracker events named with a fixed prefix plus the button's
 * object name. Buttons registered before Init are queued without duplicates and replayed once Init
 * receives a tracker; buttons registered after that are added at once.
 */
using UnityEngine;
using System.Collections.Generic;

public static class UIButtonLogManager
{
	const string EVENT_PREFIX = "UIButtonLog_";
	static List<UIButtonLog> _preRegistrationButtons = new List<UIButtonLog>();
	static Tracker _tracker = null;
	
	public static void Init( Tracker tracker )
	{
		_tracker = tracker;
		
		// The queue is kept after the replay, so each Init call replays every queued button.
		foreach( UIButtonLog button in _preRegistrationButtons )
		{
			RegisterEvent(button);
		}
	}
	
	public static void Register( UIButtonLog button )
	{
		if ( _tracker == null )
		{
			if (! _preRegistrationButtons.Contains(button))
			{
				_preRegistrationButtons.Add( button );
			}
		}
		else
		{
			RegisterEvent( button );
		}
	}
	
	static void RegisterEvent( UIButtonLog button )
	{
		_tracker.AddEvent( EVENT_PREFIX + button.gameObject.name );
	}
	
	public static void TrackPress( UIButtonLog button )
	{
	}
}
