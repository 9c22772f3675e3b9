using System;
using UnityEngine;

/// <summary>
/// The game's clock: the time the game started plus the game time that has run since.
/// </summary>
public static class DateTimeCheat
{
	private static readonly DateTime started = DateTime.UtcNow;

	public static DateTime UtcNow
	{
		get { return started.AddSeconds(Time.time); }
	}
}
