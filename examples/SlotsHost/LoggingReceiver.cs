// A receiver for the messages that the scene's inspector settings name (BSlotsDataBind's
// callWhenFinished): it logs that the message reached it.
using UnityEngine;

namespace SlotsHost
{
	public class LoggingReceiver : MonoBehaviour
	{
		void OnLabelBound()
		{
			Debug.Log(name + ": OnLabelBound reached");
		}
	}
}
