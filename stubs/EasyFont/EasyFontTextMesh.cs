// Replacement for the EasyFont library's EasyFontTextMesh, written from its callers: a text mesh's
// text (nothing is drawn).
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
	public string Text = string.Empty;
}
