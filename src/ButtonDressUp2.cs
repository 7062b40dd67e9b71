/*
 * Applies this button's single dress sprite to the target and can fly it there first. The carrier,
 * its renderer, the effect and the last pressed button are static, so every instance shares one
 * carrier and one effect, and the first Awake creates them. A press stops the shared flight,
 * cancels the previous button's timed ChangeSprite and restarts from this button. ChangeSprite
 * then shows and hides renderers and sets the target sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonDressUp2 : MonoBehaviour {
	
	public SpriteRenderer dressTarget;
    public Sprite dress;

	static GameObject effect; 
	public GameObject effecttemp;
	
	public AudioClip sound;
	
	public SpriteRenderer[] thing2Show;
	public SpriteRenderer[] thing2Hide;
	
	Vector3 startPos;
	
	static GameObject carrier;
	static SpriteRenderer carrierSR;
	static ButtonDressUp2 lastPressed;
	
	/// <summary>
	/// When true, Awake replaces dress with the sprite of this object's UI Image.
	/// </summary>
	public bool useMyToDressup = true;
	
	public float timeFly=1;
	public bool useFly = true;
	
	SoundSay say;
	
	void Awake()
	{
		if(useMyToDressup)
		{
			dress = GetComponent<Image>().sprite;
		}
		
		if(carrier == null)
		{
			carrier = new GameObject("temp");
			carrierSR = carrier.AddComponent<SpriteRenderer>();
			carrierSR.enabled = false;
			carrierSR.sortingLayerName = "Drag";
			carrier.transform.position = transform.position;
		}
	}
	
	// Use this for initialization
	void Start () {
		say = FindObjectOfType(typeof(SoundSay)) as SoundSay;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void OnMouseDown()
	{
		if(say != null)
		{
			if(UnityEngine.Random.Range(0,3) == 0)
			say.Say();
		}
		
		// Stops any flight in progress, and its timed ChangeSprite, so a new press restarts from
		// this button.
		iTween.Stop(carrier);
		if(lastPressed != null)
		{
			lastPressed.CancelInvoke("ChangeSprite");
		}
		// Recorded so the next press, on any button, can cancel this button's pending
		// ChangeSprite.
		lastPressed = this;
		carrier.transform.position = transform.position;
		carrierSR.sprite = dress;
		
		if(effect != null)
		{
			Destroy(effect);
			effect = null;
		}
		if(useFly)
		{
			effect = (GameObject)Instantiate(effecttemp,carrier.transform.position, effecttemp.transform.rotation);
			effect.transform.parent = carrier.transform;
			effect.transform.localPosition = Vector3.zero;
		}
		
		carrierSR.enabled = true;
		
		if(sound != null)
		{
			AudioSource.PlayClipAtPoint(sound,transform.position);
		}
		
		if(useFly)
		{
			iTween.MoveTo(carrier,iTween.Hash("position",dressTarget.transform.position,"time",timeFly,"oncomplete","ChangeSprite","oncompletetarget",gameObject));	
			Invoke("ChangeSprite", timeFly);
		}
		else
		{
			ChangeSprite();
		}
	}
	
	public void ChangeSprite()
	{	
		showThings();
		hideThings();
		
		// In fly mode the effect already exists and rides the carrier. Without flying, a new
		// effect is spawned at the target unless the shared effect reference is still set.
		if(effect == null && !useFly)
		{
			effect = (GameObject)Instantiate(effecttemp,carrier.transform.position, effecttemp.transform.rotation);
			effect.transform.position = dressTarget.transform.position;
		}
		
		carrierSR.enabled = false;
		dressTarget.sprite = dress;
	}
	
	void showThings()
	{
		foreach(SpriteRenderer sr in thing2Show)
		{
			sr.enabled = true;
		}
	}
	
	void hideThings()
	{
		foreach(SpriteRenderer sr in thing2Hide)
		{
			sr.enabled = false;
		}
	}
}
