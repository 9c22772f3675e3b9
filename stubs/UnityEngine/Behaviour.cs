// Stand-in for the Unity engine's UnityEngine.Behaviour: a component that can be switched off.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		[SerializeField]
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
				{
					return;
				}
				isEnabled = value;
				Engine.EnabledChanged(this);
			}
		}
	}
}
