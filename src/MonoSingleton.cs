using UnityEngine;

/// <summary>
/// Scene singleton: Instance finds the one T in the scene on first use and keeps it.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	/// <summary>
	/// The kept instance, null until something looked it up.
	/// </summary>
	public static T _Instance;

	public static T Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = (T)FindObjectOfType(typeof(T));
			}
			return _Instance;
		}
	}
}
