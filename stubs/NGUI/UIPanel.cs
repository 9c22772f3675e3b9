// Replacement for the NGUI UI library's UIPanel, written from its callers: the alpha of a panel.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}
