using UnityEngine;

/// <summary>
/// Base of the popup windows that ConnectionlessPopupManager shows; Instance is the scene's window,
/// shown or not.
/// </summary>
public class ConnectionlessPopupSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T Instance
	{
		get { return ConnectionlessPopupManager.GetWindow<T>(); }
	}
}
