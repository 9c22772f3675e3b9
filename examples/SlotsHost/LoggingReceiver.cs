// A receiver for the messages that the scene's inspector settings name (BSlotsDataBind's
// callWhenFinished) and for the notifications that the game's other scenes would hear (leaving
// the game scene, a level about to load, the free package redeemed): it logs that they reached it.
using UnityEngine;

namespace SlotsHost
{
	public class LoggingReceiver : MonoBehaviour
	{
		void Awake()
		{
			NotificationCenter.DefaultCenter.AddObserver(this, "LeaveGameScene");
			NotificationCenter.DefaultCenter.AddObserver(this, "OnLevelLoadingSoon");
			NotificationCenter.DefaultCenter.AddObserver(this, "BackupFreeRedeemed");
		}

		void OnLabelBound()
		{
			Debug.Log(name + ": OnLabelBound reached");
		}

		public void LeaveGameScene(Notification notification)
		{
			Debug.Log(name + ": LeaveGameScene reached");
		}

		public void OnLevelLoadingSoon(Notification notification)
		{
			Debug.Log(name + ": OnLevelLoadingSoon reached");
		}

		public void BackupFreeRedeemed(Notification notification)
		{
			Debug.Log(name + ": BackupFreeRedeemed reached");
		}
	}
}
