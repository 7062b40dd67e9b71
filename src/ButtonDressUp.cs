/*
 * Each press moves to the next sprite in dresses and shows it on a hidden child carrier, which
 * either flies to the target with iTween or applies the sprite at once. ChangeSprite finishes the
 * change: it shows and hides the listed renderers, plays a sound, detaches the effect, hides the
 * carrier and sets the target sprite. It runs from the tween's completion or from a timed
 * fallback, and whichever comes first cancels the other.
 */
using System;
using UnityEngine;

public class ButtonDressUp : MonoBehaviour {
	
	public SpriteRenderer dressTarget;
    public Sprite[] dresses;

	GameObject effect; 
	public GameObject effecttemp;

	/// <summary>
	/// Starts at -1 so the first press selects dresses[0]; with three dresses the presses go 0, 1,
	/// 2, 0.
	/// </summary>
	int index = -1;
	
	public AudioClip sound;
	
	public SpriteRenderer[] thing2Show;
	public SpriteRenderer[] thing2Hide;
	
	Vector3 startPos;
	
	GameObject carrier;
	SpriteRenderer carrierSR;
	
	public float timeFly=1;
	
	public bool useFly = true;
	
	SoundSay say;
	
	void Awake()
	{
		// The carrier is parented to this button at the button's position, so startPos is its
		// local offset, which is zero. Resetting to it returns the carrier to the button.
		carrier = new GameObject("temp");
		carrierSR = carrier.AddComponent<SpriteRenderer>();
		carrierSR.enabled = false;
		carrierSR.sortingLayerName = "OverEffect";
		carrier.transform.position = transform.position;
		carrier.transform.parent = transform;
		startPos = carrier.transform.localPosition;
	}
	
	// Use this for initialization
	void Start () {
		say = FindObjectOfType(typeof(SoundSay)) as SoundSay;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnMouseDown()
	{	
		Debug.Log("BKM");
		// Drops a pending fallback from an earlier press, which would otherwise apply the newly
		// selected sprite before the new flight ends.
		CancelInvoke("ChangeSprite");
		if(say != null)
		{
			if(UnityEngine.Random.Range(0,3) == 0)
			say.Say();
		}
		
		carrier.transform.localPosition = startPos;
		index++;
		if(index >= dresses.Length) index = 0;

		carrierSR.sprite = dresses[index];
		
		effect = (GameObject)Instantiate(effecttemp,carrier.transform.position, effecttemp.transform.rotation);
		effect.transform.parent = carrier.transform;
		
		carrierSR.enabled = true;
		
		if(useFly)
		{
			iTween.MoveTo(carrier,iTween.Hash("position",dressTarget.transform.position,"time",timeFly,"oncomplete","ChangeSprite","oncompletetarget",gameObject));	
			// ChangeSprite is also invoked by timer as a fallback; whichever of the two comes
			// first ends the other.
			Invoke("ChangeSprite", timeFly);
		}
		else
		{
			ChangeSprite();
		}
	}
	
	public void ChangeSprite()
	{	
		CancelInvoke("ChangeSprite");
		iTween.Stop(carrier);
		showThings();
		hideThings();
		
		if(sound != null)
		{
			AudioSource.PlayClipAtPoint(sound,transform.position);
		}
		
		if(effect != null)
		{
			if(!useFly)
			{
				effect.transform.position = dressTarget.transform.position;
			}
			
			effect.transform.parent = null;
		}
		
		carrierSR.enabled = false;
		dressTarget.sprite = dresses[index];
		carrier.transform.localPosition = startPos;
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
