// Stand-in for the Unity engine's legacy UnityEngine.Animation: it counts its plays and animates
// nothing.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
		public bool isPlaying;
		public int timesPlayed;

		public bool Play()
		{
			isPlaying = true;
			timesPlayed++;
			return true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}
}
