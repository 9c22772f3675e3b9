// A close button as the scene's inspector wires one (NGUI's button-activate kind): a click
// switches its window off.
using UnityEngine;

namespace SlotsHost
{
	public class CloseOnClick : MonoBehaviour
	{
		public GameObject window;

		void OnClick()
		{
			NGUITools.SetActive(window, false);
		}
	}
}
