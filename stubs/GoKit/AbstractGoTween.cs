// Replacement for the GoKit tween library's AbstractGoTween, written from its callers: a tween that
// Go advances in game time once it plays.
public abstract class AbstractGoTween
{
	public bool autoRemoveOnComplete = true;
	public bool isComplete { get; protected set; }

	public void play()
	{
		Go.Add(this);
	}

	/// <summary>Advances by seconds; returns what was not used once the tween completes.</summary>
	internal abstract float Advance(float seconds);

	internal virtual bool Targets(object target)
	{
		return false;
	}
}
