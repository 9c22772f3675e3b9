/// <summary>
/// The core services object, made on first use.
/// </summary>
public class Monolith
{
	private static Monolith instance;

	public static Monolith Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new Monolith();
			}
			return instance;
		}
	}
}
