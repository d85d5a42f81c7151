using UnityEngine;
/// <summary>
/// Plays one of the game's clips from Resources/Sounds on the given object.
/// </summary>
public class MySound {
	public static void playSound(SOUND_CLIP clip, Transform parent, bool loop)
	{
		AudioSource source = parent.GetComponent<AudioSource>();
		if(source == null)
			source = parent.gameObject.AddComponent<AudioSource>();
		source.clip = Resources.Load("Sounds/"+clip) as AudioClip;
		source.loop = loop;
		source.Play();
	}
}
