// Stand-in for the Unity 4.x engine: sound (nothing is heard; plays are logged).
namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;

		public void Play() { if (!mute && clip != null) EngineHost.Log("sound: " + clip.name); }
		public void Stop() { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { if (!mute && clip != null) EngineHost.Log("sound: " + clip.name); }
	}
}
