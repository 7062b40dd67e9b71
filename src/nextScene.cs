/*
 * Loads another scene when clicked, or on start if autoPlay is set: a click first saves every
 * active save component and lifts its own sprites, then a coroutine waits, pulses this object,
 * clears particles and listed objects, optionally raises the unlocked level, and loads the scene
 * by name.
 */
using UnityEngine;
using System.Collections;

public class nextScene : MonoBehaviour {

	public string nameLever;

	public AudioClip soundOnClick;

	public bool autoPlay = false;

	public bool useLoad = false;

	public float DelayTime = 0;

	public GameObject []thing2Destroy;

	public bool UpdateLevel = false;
	public int LevelToUnlock = 1;

	public bool updateChar = false;

	public CharLoader.My_Char myChar;

	void Start () {

		if (nameLever != null && autoPlay) {
			
			if(soundOnClick != null)
			{
				AudioSource.PlayClipAtPoint(soundOnClick,transform.position);
			}

			// The autoPlay path skips the saving and sorting steps that a click runs.
			StartCoroutine(LoadLever());

		} else {
			
		
		}

	}

	void Update () {
	
	}

	void OnMouseDown() {
		
		if (nameLever != null) {
			
			
			if(soundOnClick != null)
			{
				AudioSource.PlayClipAtPoint(soundOnClick,transform.position);
			}
			
			if(updateChar)
			{
				CharLoader.currentChar = myChar;
			}
			
			
			// FindObjectsOfType returns only active objects; each Save returns early unless its
			// component is in SAVE mode, and the snapshots sit in static lists so LOAD-mode copies
			// in the next scene can rebuild them.
			CharSpriteSave[] charSaves = FindObjectsOfType(typeof(CharSpriteSave)) as CharSpriteSave[];
			ItemsSave[] itemsSaves = FindObjectsOfType(typeof(ItemsSave)) as ItemsSave[];
			ItemSave2[] itemSave2s = FindObjectsOfType(typeof(ItemSave2)) as ItemSave2[];

			if (charSaves != null)
			{
				
				foreach(CharSpriteSave g in charSaves)
				{ g.Save();}
			
			}

			if (itemsSaves != null)
			{
				
				foreach(ItemsSave g in itemsSaves)
					g.Save();
				
			}

			if (itemSave2s != null)
			{
				
				foreach(ItemSave2 g in itemSave2s)
					g.Save();
				
			}
			

			SpriteRenderer mySR = GetComponent<SpriteRenderer>();
			// Draws this object and its child sprites 10 orders higher while it pulses before the
			// load.
			mySR.sortingOrder = mySR.sortingOrder + 10;

			foreach(Transform t in transform)
			{
				
				SpriteRenderer sr = t.GetComponent<SpriteRenderer>();

				if(sr != null)
				{
				sr.sortingOrder= sr.sortingOrder+ 10 ;
				}
				
			}

			StartCoroutine(LoadLever());

		} else {
			Debug.Log("NO NAME LEVER");
		}
	}

	/// <summary>
	/// Entry point for UI buttons, which run the same path as a mouse click.
	/// </summary>
	public void OnClick() {

		Debug.Log("On Click");

		OnMouseDown();

	}

	public void TestClick() {
		
		Debug.Log("You're test");
	
	}

	IEnumerator LoadLever() {

		yield return new WaitForSeconds(DelayTime);

		// Pulses to 1.2 times the size over one second, bouncing back and forth, during the
		// one-second wait below.
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one * 1.2f, "time", 1, "looptype", iTween.LoopType.pingPong));

		yield return new WaitForSeconds(1);

		GameObject[] pars = GameObject.FindGameObjectsWithTag("par");
		
		foreach(GameObject go in pars)
		{
			Destroy(go);
		}

		ParticleSystem[] particles = FindObjectsOfType(typeof(ParticleSystem)) as ParticleSystem[];

		foreach(ParticleSystem go in particles)
		{
			Destroy(go.gameObject);
		}


		foreach (GameObject go in thing2Destroy) {
			
			Destroy(go);
		}

		if (UpdateLevel) {
			doUpdateLevel();
		}

		// useLoad routes through GameManager.LoadLevel; otherwise Application.LoadLevel loads the
		// scene directly.
		if(useLoad)
		{
			GameManager.LoadLevel(nameLever);
		}
		else
		{
			Application.LoadLevel (nameLever);
		}

	}

	void doUpdateLevel() {
		
		// A missing key reads as 0. The saved level only rises: saved 2 with LevelToUnlock 3
		// becomes 3, while saved 5 stays 5.
		var savedLevel = PlayerPrefs.GetInt("Level");

		if (savedLevel < LevelToUnlock) {
			PlayerPrefs.SetInt("Level", LevelToUnlock);
			PlayerPrefs.Save();
		}
	}

}
