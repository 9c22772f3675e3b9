// Stand-in for the Unity engine's UnityEngine.ExecuteInEditMode attribute (read by the engine's editor and by
// Engine's copies).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute
	{
	}
}
