// Stand-in for the Unity engine's UnityEngine.Collider: only its enabled flag, which decides
// whether the object takes clicks.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}
}
