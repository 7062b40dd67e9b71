using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sits on one part of the dressed character and carries it into the next scene: Save records
/// the part's sprite and whether it is shown, and the part of the same name takes it back in Start.
/// </summary>
public class CharSpriteSave : MonoBehaviour {

	/// <summary>
	/// Static, keyed by the part's name, so the records outlive a scene load, as in ItemsSave.
	/// </summary>
	static Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
	static Dictionary<string, bool> shown = new Dictionary<string, bool>();

	void Start () {

		SpriteRenderer sr = GetComponent<SpriteRenderer>();

		if (sprites.ContainsKey(name)) {

			sr.sprite = sprites[name];
			sr.enabled = shown[name];

		}

	}

	public void Save () {

		SpriteRenderer sr = GetComponent<SpriteRenderer>();

		sprites[name] = sr.sprite;
		shown[name] = sr.enabled;

	}

}
