/*
 * Swaps an animated eye for a static closed-eye sprite while this component is enabled. It puts
 * the animated eye back when the component is disabled or destroyed.
 */
using UnityEngine;

public class EyeClose : MonoBehaviour {

	GameObject eyeAni;
	GameObject eyeClose;
		
	// Use this for initialization
	void Start () {
	
		GameObject[] tagged = GameObject.FindGameObjectsWithTag("EyeClose");
		Debug.Log(tagged.Length);
		// If several tagged objects match, the last one of each kind wins.
		foreach (GameObject g in tagged)
		{
			if (g.GetComponent <Animator>()!=null){
				eyeAni = g;
			}else {
				eyeClose = g;
			}		
		}

		if (eyeAni!=null && eyeClose!= null){
		eyeAni.SetActive(false);
		eyeClose.GetComponent <SpriteRenderer>().enabled = true;
		}else {
		// Without both objects the component removes itself, and OnDestroy then leaves everything
		// unchanged.
		Debug.Log ("EYeclose Close end");
		Destroy(this);
		}
		
	}
	
	/// <summary>
	/// Turning the component off runs OnDisable, which reverses the swap.
	/// </summary>
	public void DisableEyeClose()
	{
		enabled = false;
	}
	// Update is called once per frame
	void Update () {
	
		if (eyeAni!=null && eyeClose!= null){
			eyeAni.SetActive(false);
			eyeClose.GetComponent <SpriteRenderer>().enabled = true;
		}
		
	}
	
	/// <summary>
	/// On first enable this runs before Start, so both fields are still null and nothing happens.
	/// </summary>
	void OnEnable()
	{
		if (eyeAni!=null && eyeClose!= null){
			eyeAni.SetActive(false);
		eyeClose.GetComponent <SpriteRenderer>().enabled = true;
		}
	
	}
	void OnDisable()
	{
		if (eyeAni!=null && eyeClose!= null){
			eyeAni.SetActive(true);
			eyeClose.GetComponent <SpriteRenderer>().enabled = false;
		}
	}
	
	void OnDestroy()
	{
		if (eyeAni!=null && eyeClose!= null){
			eyeAni.SetActive(true);
			eyeClose.GetComponent <SpriteRenderer>().enabled = false;
		}	
	}
}
