// Stand-in for the Unity engine's UnityEngine.Camera: only its enabled flag; nothing is rendered.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
	}
}
