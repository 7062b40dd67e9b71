/*
 * Each instance is one button of the item config dialog and applies its action (scale, rotate,
 * delete or close) to the static currentGameobject, which MiniItemEventManager sets when an item
 * is picked; the dialog hides itself whenever the step leaves MINIADD.
 */
using UnityEngine;

public class MiniItemManager : MonoBehaviour {



	public GameObject startThing;

	public static GameObject currentGameobject;

	public enum Action {
		zoomBig,
		zoomSmall,
		rotationL,
		rotaionR,
		del,
		exit
	}

	public Action myAction;

	public AudioClip mySound;

	void Start() {

		if(startThing != null)
		{
			currentGameobject = startThing;
		}

	}

	// Update is called once per frame
	void Update () {

		if (GamePlayManager.currentStep != GamePlayManager.STEP.MINIADD) {


			transform.parent.gameObject.SetActive(false);

		}

	}

	void OnMouseDown()
	{

		if(currentGameobject == null)
		{
			return;
		}

		transform.localScale = new Vector3(1.1f ,1.1f ,1);

		if(mySound != null)
		{
			AudioSource.PlayClipAtPoint(mySound,Vector3.zero);
		}

		switch(myAction)
		{
			case Action.zoomSmall:

			// Scale moves by 0.1 on x and y, and the limit is checked before the step, so
			// shrinking stops once x reaches 0.5, and growing can pass 1.5 once: 1.45 grows to
			// 1.55, then stops.
			if( currentGameobject.transform.localScale.x > 0.5f)
			{
				currentGameobject.transform.localScale = currentGameobject.transform.localScale - new Vector3(0.1f,0.1f,0);
			}

			break;
			
			case Action.zoomBig:
			
			if( currentGameobject.transform.localScale.x < 1.5f)
			{
				currentGameobject.transform.localScale = currentGameobject.transform.localScale + new Vector3(0.1f,0.1f,0);
			}
			
			break;

			case Action.rotaionR:

			// Turns the item 10 degrees about z per click.
			currentGameobject.transform.rotation = Quaternion.Euler(currentGameobject.transform.eulerAngles + new Vector3(0,0,10));

			break;

			case Action.rotationL:
			
			currentGameobject.transform.rotation = Quaternion.Euler(currentGameobject.transform.eulerAngles - new Vector3(0,0,10));
			
			break;

			case Action.exit:

			transform.parent.gameObject.SetActive(false);

			break;

			case Action.del:

			// After Destroy, the static reference compares equal to null, so later presses return
			// early until a new item is picked.
			Destroy(currentGameobject);

			transform.parent.gameObject.SetActive(false);

			break;
				
			default: break;
			
		}


	}

	void OnMouseUp()
	{
		transform.localScale = Vector3.one;

	}
}
