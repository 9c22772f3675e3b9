// Stand-in for the Unity engine's UnityEngine.HideInInspector attribute (read by the engine's editor and by
// Engine's copies).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}
}
