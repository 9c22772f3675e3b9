using UnityEngine;

/// <summary>
/// Starburst's "wild respin" popup: it shows with its effect for showTime seconds.
/// </summary>
public class WildReSpinPopup : MonoBehaviour
{
	public ParticleSystem effect;
	public float showTime = 1.5f;

	public void showEffect()
	{
		NGUITools.SetActive(gameObject, true);
		effect.Play();
		CancelInvoke("Hide");
		Invoke("Hide", showTime);
	}

	private void Hide()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
