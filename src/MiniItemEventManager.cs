/*
 * Lets the player pick and drag placed items during the MINIADD step: a press raycasts at the
 * pointer, takes the topmost sprite on the item layer, opens the config dialog beside it and sets
 * it as MiniItemManager's target, and Update moves it with the pointer until release clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MiniItemEventManager : MonoBehaviour {

	bool onTouch = true;

	public GameObject DialogConfig;

	Vector3 touchPosition;

	void Start() {
		
		onTouch = false;

	}
	
	void Update () {

		if (Input.GetMouseButtonDown(0)) {
			onTouch = true;
			onTouchDownAction();
		}
		
		if (Input.GetMouseButtonUp(0)) {
			onTouch = false;
			onTouchUpAction();
		}

		if(current != null)
		{

			// Runs after the press handling in the same frame, so a newly picked item jumps to the
			// pointer at once; z is zeroed to keep it on the 2D plane.
			var pointerPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			pointerPos.z = 0f;
			current.transform.position = pointerPos; 

		}


	}


	List<GameObject> items;
	GameObject current;

	void onTouchDownAction() {

		if (GamePlayManager.currentStep != GamePlayManager.STEP.MINIADD) {
			return;
		}

		
		touchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

		touchPosition.z = 0;
		
		RaycastHit2D[] hits = Physics2D.RaycastAll(touchPosition, Vector2.zero);

		items = new List<GameObject>();

		foreach(RaycastHit2D h  in hits)
		{
			if(h.collider != null)
			{
				var sr = h.collider.GetComponent<SpriteRenderer>();
				
				if(sr != null && sr.sortingLayerName == MiniItemMaker.layer)
				{
				
					items.Add(sr.gameObject);
				}

			}

		}

		if (items.Count > 0) {

			if(DialogConfig != null)
			{
				if(!DialogConfig.activeSelf)
				{
					DialogConfig.SetActive(true);
				}
			
			}
			
			// An ascending sort puts the highest sortingOrder last, so the item drawn on top is
			// picked; for orders 2, 5 and 3 it takes 5.
			items = items.OrderBy (p => p.GetComponent<SpriteRenderer> ().sortingOrder).ToList ();
			
			current = items[items.Count - 1];

			
			DialogConfig.transform.position = current.transform.position + new Vector3(0.2f,0.2f,0);

			MiniItemManager.currentGameobject = current;
			
		}
		else
		{
			DialogConfig.SetActive(false);

		}

	}
	
	void onTouchUpAction() {

		current = null;
		
		
	}

}
