/*
 * Toggles game sound from a clickable sprite: saves the choice in PlayerPrefs, mutes through
 * AudioListener volume, and uses the sprite tint as on/off state.
 */
using UnityEngine;
using Holoville.HOTween;
using System.Timers;

public class SoundButtonScript : MonoBehaviour
{
	private GameManager _gm;
	private	SpriteRenderer render;
	/// <summary>
	/// Defaults to 0, which PlayerPrefs.GetInt also returns for a missing key, so sound starts on.
	/// </summary>
	private static int SOUND_ON;
	
	private	static int SOUND_OFF = 1;


	
	// Use this for initialization
	void Start ()
	{
		_gm = FindObjectOfType<GameManager> ();

		if (_gm != null && !_gm.audio.isPlaying) {
			_gm.audio.enabled = true;
			_gm.audio.Play ();
		}
		render = GetComponent<SpriteRenderer>();
		
		int sound = PlayerPrefs.GetInt("Sound");
		if (sound == SOUND_ON)
		    TurnOnSound();
		else
			TurnOffSound();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnMouseDown()
	{
		// White means on, so a click flips state.
		if (render.color == Color.white)
			TurnOffSound();
		else
			TurnOnSound();
	}
	
	private void TurnOnSound()
	{
		PlayerPrefs.SetInt("Sound", SOUND_ON);
		render.color = Color.white;
		AudioListener.volume = 1;
	}
	
	private void TurnOffSound()
	{
		PlayerPrefs.SetInt("Sound", SOUND_OFF);
		render.color = Color.gray;
		AudioListener.volume = 0;
	}
}
