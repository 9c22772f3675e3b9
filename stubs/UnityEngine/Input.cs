// Stand-in for the Unity engine's UnityEngine.Input: there is no keyboard, so no key goes down.
namespace UnityEngine
{
	public static class Input
	{
		public static bool GetKeyDown(string name)
		{
			return false;
		}
	}
}
