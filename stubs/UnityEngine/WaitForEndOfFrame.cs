// Stand-in for the Unity engine's UnityEngine.WaitForEndOfFrame: a coroutine goes on at the end of
// this frame.
namespace UnityEngine
{
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
