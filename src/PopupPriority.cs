/// <summary>
/// Priorities of the popup queue; a higher one shows first.
/// </summary>
public static class PopupPriority
{
	public const int SPIN = 100;
}
