// Stand-in for Unity's engine (not Unity's code): AudioSource. It keeps whether it plays and its volume; no sound is made.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		float currentVolume = 1f;
		bool playing;

		public float volume
		{
			get { return currentVolume; }
			set { currentVolume = Mathf.Clamp01(value); }
		}

		public bool isPlaying { get { return playing; } }

		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}
}
