using UnityEngine;

/// <summary>
/// The voice: the dress buttons call Say on about one press in three.
/// </summary>
public class SoundSay : MonoBehaviour {

	public AudioClip[] clips;

	/// <summary>
	/// Plays one of the clips, picked at random.
	/// </summary>
	public void Say()
	{
		AudioSource.PlayClipAtPoint(clips[Random.Range(0, clips.Length)], transform.position);
	}
}
