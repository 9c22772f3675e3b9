using UnityEngine;

/// <summary>
/// Scene singleton that creates a GameObject with its T when the scene has none.
/// </summary>
public class MonoSingletonSelfGenerating<T> : MonoSingleton<T> where T : MonoBehaviour
{
	public static new T Instance
	{
		get
		{
			if (MonoSingleton<T>.Instance == null)
			{
				_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return _Instance;
		}
	}
}
