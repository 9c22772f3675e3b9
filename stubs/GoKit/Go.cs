// Replacement for the GoKit tween library's Go, written from its callers: the playing tweens,
// advanced each frame by the engine in game time.
using System.Collections.Generic;
using UnityEngine;

public static class Go
{
	static readonly List<AbstractGoTween> tweens = new List<AbstractGoTween>();

	public static GoTween to(object target, float duration, GoTweenConfig config)
	{
		GoTween tween = new GoTween(target, duration, config);
		tween.play();
		return tween;
	}

	public static void killAllTweensWithTarget(object target)
	{
		tweens.RemoveAll(tween => tween.Targets(target));
	}

	internal static void Add(AbstractGoTween tween)
	{
		Engine.Updating -= Update;
		Engine.Updating += Update;
		if (!tweens.Contains(tween))
		{
			tweens.Add(tween);
		}
	}

	static void Update()
	{
		foreach (AbstractGoTween tween in tweens.ToArray())
		{
			tween.Advance(Time.deltaTime);
			if (tween.isComplete)
			{
				tweens.Remove(tween);
			}
		}
	}
}
