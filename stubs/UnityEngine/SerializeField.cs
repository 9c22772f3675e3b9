// Stand-in for the Unity engine's UnityEngine.SerializeField attribute (read by the engine's editor and by
// Engine's copies).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}
}
