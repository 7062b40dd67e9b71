using UnityEngine;

/// <summary>
/// Sits on the object that carries the background music: its AudioSource is the audio that
/// SoundButtonScript starts. LoadLevel loads a level by name.
/// </summary>
public class GameManager : MonoBehaviour {

	public static void LoadLevel(string name)
	{
		Application.LoadLevel(name);
	}
}
