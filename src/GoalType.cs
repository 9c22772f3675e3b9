/// <summary>
/// The kinds of daily goal.
/// </summary>
public enum GoalType
{
	Collect
}
