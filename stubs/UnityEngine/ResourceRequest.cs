// Stand-in for the Unity engine's UnityEngine.ResourceRequest (Resources.LoadAsync's handle).
namespace UnityEngine
{
	public class ResourceRequest
	{
		internal ResourceRequest(Object loaded)
		{
			asset = loaded;
		}

		public bool isDone
		{
			get { return true; }
		}

		public Object asset { get; private set; }
	}
}
