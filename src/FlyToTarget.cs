using UnityEngine;

/// <summary>
/// Flies its object along a path of points in time seconds, after flyDelay; on arrival it tells
/// the given object (OnFlyToTargetReached) and is destroyed.
/// </summary>
public class FlyToTarget : MonoBehaviour
{
	public float time = 0.5f;
	public bool ignoreTimeScale;
	public float flyDelay;
	public GoEaseType flyEaseType = GoEaseType.Linear;

	private Vector3[] path;
	private GameObject reachedReceiver;
	private float elapsed;

	public void Fly(Vector3[] path, GameObject sendReachedEventTo = null)
	{
		this.path = path;
		reachedReceiver = sendReachedEventTo;
		elapsed = 0f;
	}

	void Update()
	{
		if (path == null)
		{
			return;
		}
		elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp01((elapsed - flyDelay) / time) : 1f;
		if (flyEaseType == GoEaseType.QuadInOut)
		{
			t = t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
		}
		float along = t * (path.Length - 1);
		int from = System.Math.Min((int)along, path.Length - 2);
		transform.position = Vector3.LerpUnclamped(path[from], path[from + 1], along - from);
		if (elapsed - flyDelay < time)
		{
			return;
		}
		path = null;
		if (reachedReceiver != null)
		{
			reachedReceiver.SendMessage("OnFlyToTargetReached", gameObject, SendMessageOptions.DontRequireReceiver);
		}
		Destroy(gameObject);
	}
}
