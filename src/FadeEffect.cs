/*
 * Fades this object's alpha with iTween, started on Start or on mouse click depending on flags.
 * After a FadeTo completes, it can spawn an effect and delete the object.
 */
using UnityEngine;

public class FadeEffect : MonoBehaviour {

	public bool playOnClick;
	public bool playOnStart = true;
	public float alpha;
	public float time;
	public float delay;
	public bool includechildren;
	public bool ignoretimescale;
	public iTween.EaseType easetype;
	public iTween.LoopType looptype;
	public bool useStarTC;
	public Color startC = new Color(1,1,1,1);
	public Color endC = new Color(1,1,1,1);
	public bool DelOnDone;
	Color StartTemp;

	public bool albedex;

	public GameObject onDoneEffect;
	
	// Use this for initialization
	void Awake () {
		// Awake runs before Start, so the sprite already shows startC before any fade begins.
		if (useStarTC) {
			StartTemp = startC;
				GetComponent <SpriteRenderer>().color = startC;
			}
	}

	void Start () {
		if (playOnStart){
		doAction();
		}
	}

	/// <summary>
	/// iTween invokes this by its name in the oncomplete string, so renaming it breaks the
	/// callback.
	/// </summary>
	void onC() {
	
		if (onDoneEffect!=null){		
				Instantiate(onDoneEffect, transform.position, Quaternion.identity) ;
		}

		if (DelOnDone){
		Destroy (gameObject);
		}		

	}


	void Update () {
	
	}

	void OnMouseDown()
	{
		// OnMouseDown only fires if the object has a collider.
		if (playOnClick == true) {
						doAction();
		}
	}

	void	doAction	(){
		Debug.Log("YO");
		if (albedex == true){
		// This fades from alpha 0 to the current alpha over time, and passes none of the delay,
		// easing, loop or children settings.
		iTween.FadeFrom(gameObject, 0,time);
		}else {
		// Only this branch registers onC, so onDoneEffect and DelOnDone take effect only when
		// albedex is false.
		iTween.FadeTo(gameObject, iTween.Hash("alpha", alpha, "easetype", easetype, "time",time, "delay",delay, "oncomplete","onC","looptype",looptype,"includechildren",includechildren,"ignoretimescale",ignoretimescale));
		
		}
	}
}
