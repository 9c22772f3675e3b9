using System.Collections.Generic;

/// <summary>
/// Picks values at random by weight.
/// </summary>
public class RandomSet
{
	private readonly List<int> values = new List<int>();
	private readonly List<int> weights = new List<int>();

	public void add(int value, int weight)
	{
		values.Add(value);
		weights.Add(weight);
	}

	/// <summary>
	/// A value picked by weight; removePicked takes it out of the set. An empty set gives 0.
	/// </summary>
	public int roll(bool removePicked)
	{
		int total = 0;
		foreach (int weight in weights)
		{
			total += weight;
		}
		if (total <= 0)
		{
			return 0;
		}
		int pick = UnityEngine.Random.Range(0, total);
		int index = 0;
		while (pick >= weights[index])
		{
			pick -= weights[index];
			index++;
		}
		int value = values[index];
		if (removePicked)
		{
			values.RemoveAt(index);
			weights.RemoveAt(index);
		}
		return value;
	}

	/// <summary>
	/// A whole number from min to max, both included.
	/// </summary>
	public static int singleInRange(int min, int max)
	{
		return UnityEngine.Random.Range(min, max + 1);
	}
}
