// Stand-in for the Unity engine's UnityEngine.Quaternion: a rotation that keeps its Euler angles.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Quaternion
	{
		Vector3 euler;

		public static Quaternion identity
		{
			get { return new Quaternion(); }
		}

		public static Quaternion Euler(Vector3 euler)
		{
			Quaternion rotation = new Quaternion();
			rotation.euler = euler;
			return rotation;
		}

		/// <summary>The angles in degrees, each from 0 up to 360.</summary>
		public Vector3 eulerAngles
		{
			get { return new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z)); }
		}

		static float Wrap(float angle)
		{
			angle %= 360f;
			return angle < 0f ? angle + 360f : angle;
		}

		public override string ToString()
		{
			return eulerAngles.ToString();
		}
	}
}
