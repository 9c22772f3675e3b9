using UnityEngine;

/// <summary>
/// Scene singleton that creates a GameObject with its T when the scene has none.
/// </summary>
public class MonoSingletonSelfGenerating<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));
			}
			if (instance == null)
			{
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return instance;
		}
	}
}
