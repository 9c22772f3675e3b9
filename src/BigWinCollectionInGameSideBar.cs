using System;

/// <summary>
/// The big-win side bar of the game: refresh redraws the displays shown in it.
/// </summary>
public static class BigWinCollectionInGameSideBar
{
	public static Action refresh = delegate { };
}
