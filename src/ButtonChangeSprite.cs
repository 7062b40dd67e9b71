/*
 * Pressing the object enlarges it by 10%, plays an optional touch sound, spawns a two-second
 * effect at the target and puts its own sprite on the target. Releasing it restores the original
 * scale.
 */
using UnityEngine;

public class ButtonChangeSprite : MonoBehaviour {

	public SpriteRenderer thing2ChangeSprite;
	public Sprite mySprite;

	public GameObject winEffect; 
	public AudioClip soundTouch;

	/// <summary>
	/// Static, so all instances share one live effect: while it exists, a press on any button
	/// spawns no new one until it is destroyed after two seconds.
	/// </summary>
	static GameObject myEffect;
	Vector3 startScale;

	// Use this for initialization
	void Start () {
		if(mySprite == null)
		{
			mySprite = GetComponent<SpriteRenderer>().sprite;
		}
	
		startScale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown()
	{
		transform.localScale = 1.1f * startScale;

		//On play sound touch
		if(soundTouch != null)
			AudioSource.PlayClipAtPoint(soundTouch,Vector3.zero);

		if(myEffect == null && winEffect != null)
		{
			Debug.Log("E");
			myEffect = (GameObject) Instantiate(winEffect,thing2ChangeSprite.transform.position,Quaternion.identity);
			Destroy(myEffect,2);
		}
		thing2ChangeSprite.sprite = mySprite;
	}

	void OnMouseUp()
	{
		transform.localScale = startScale;
	}
}
