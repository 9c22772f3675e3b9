// Replacement for the GoKit tween library's GoTweenChain, written from its callers: tweens played
// one after the other.
using System.Collections.Generic;

public class GoTweenChain : AbstractGoTween
{
	readonly List<AbstractGoTween> tweens = new List<AbstractGoTween>();
	int current;

	public GoTweenChain append(AbstractGoTween tween)
	{
		tweens.Add(tween);
		return this;
	}

	internal override float Advance(float seconds)
	{
		while (current < tweens.Count)
		{
			seconds = tweens[current].Advance(seconds);
			if (!tweens[current].isComplete)
			{
				return 0f;
			}
			current++;
		}
		isComplete = true;
		return seconds;
	}
}
