// Plain stand-in for the platform SDK components that the app adds to its object (ads, Facebook,
// Kongregate, Google Play, leaderboards, deeplinks, tracking, update prompt, viral, daily goals,
// purchases): none of those services is rebuilt. Each component only logs that the app set it up
// and told it of a server update.
using UnityEngine;

public class GameComponentStandIn : MonoBehaviour
{
	void InitComponent(object[] arguments)
	{
		Debug.Log(GetType().Name + ": set up with " + string.Join(", ", arguments));
	}

	void UpdateComponent()
	{
		Debug.Log(GetType().Name + ": told of the server update");
	}
}
