// A button as the scene's inspector wires one (NGUI's button-message kind): a click sends its
// message to the target object.
using UnityEngine;

namespace SlotsHost
{
	public class MessageOnClick : MonoBehaviour
	{
		public GameObject target;
		public string message;

		void OnClick()
		{
			target.SendMessage(message);
		}
	}
}
