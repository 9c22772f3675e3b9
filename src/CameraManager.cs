using System.Collections;
using UnityEngine;

/// <summary>
/// The scene's cameras: the active one, and the switch to the others.
/// </summary>
public class CameraManager : MonoSingletonSelfGenerating<CameraManager>
{
	/// <summary>
	/// The first enabled camera of the scene.
	/// </summary>
	public Camera CurrentlyActiveCamera
	{
		get
		{
			foreach (Camera camera in FindObjectsOfType(typeof(Camera)))
			{
				if (camera.enabled)
				{
					return camera;
				}
			}
			return null;
		}
	}

	public GameObject CurrentlyActiveGameObject
	{
		get { return CurrentlyActiveCamera != null ? CurrentlyActiveCamera.gameObject : null; }
	}

	/// <summary>
	/// Enables every other camera now, and after fadeTime disables the cameras of cameraObject.
	/// </summary>
	public void EnableCamerasExcept(Camera camera, float fadeTime, GameObject cameraObject)
	{
		foreach (Camera other in FindObjectsOfType(typeof(Camera)))
		{
			if (other != camera)
			{
				other.enabled = true;
			}
		}
		if (cameraObject != null)
		{
			StartCoroutine(DisableAfter(cameraObject, fadeTime));
		}
	}

	private IEnumerator DisableAfter(GameObject cameraObject, float fadeTime)
	{
		yield return new WaitForSeconds(fadeTime);
		foreach (Camera faded in cameraObject.GetComponentsInChildren<Camera>(true))
		{
			faded.enabled = false;
		}
	}
}
