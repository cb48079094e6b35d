using UnityEngine;

public class SoundEffect : MonoBehaviour {
	
	/// <summary>
	/// Plays the named clip through an AudioSource of its own; the clips are blank placeholders.
	/// </summary>
	public static void PlayEffect(string name, float volume, float pitch, float delay)
	{
		AudioSource source = new GameObject(name).AddComponent<AudioSource>();
		source.clip = new AudioClip { name = name };
		source.volume = volume;
		source.pitch = pitch;
		source.PlayDelayed(delay);
	}
}
