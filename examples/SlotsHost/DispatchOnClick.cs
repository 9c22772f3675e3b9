// A button as the scene's wiring has one for EpixEvents: a click dispatches its event with the
// button as the dispatcher.
using UnityEngine;

namespace SlotsHost
{
	public class DispatchOnClick : MonoBehaviour
	{
		public string eventName;

		void OnClick()
		{
			gameObject.DispatchEvent(eventName);
		}
	}
}
