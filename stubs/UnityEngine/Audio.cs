// Stand-in for the Unity 4.x engine: sound (nothing is heard; one-shot plays are logged).
namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool mute;

		public void Play() { }
		public void Stop() { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { if (!mute && clip != null) EngineHost.Log("sound: " + clip.name); }
	}
}
