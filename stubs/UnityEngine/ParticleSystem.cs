// Stand-in for the Unity engine's UnityEngine.ParticleSystem: it keeps its state (playing, the
// particles emitted, the start colour) and draws nothing.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public int particleCount;
		public Color startColor = Color.white;

		public void Clear()
		{
			particleCount = 0;
		}

		public void Emit(int count)
		{
			particleCount += count;
		}

		public void Play()
		{
			isPlaying = true;
		}
	}
}
