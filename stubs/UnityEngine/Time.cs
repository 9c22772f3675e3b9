// Stand-in for the Unity engine's UnityEngine.Time: game time, advanced by Engine.Frame.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = Engine.FrameTime;
	}
}
