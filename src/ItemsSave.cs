/*
 * Saves the sprites and local positions of every child of a holder into static lists, and on Load
 * recreates them as new sprite objects under the loading instance's holder; unlike ItemSave2, it
 * includes inactive children and keeps its own separate snapshot.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemsSave : MonoBehaviour {

	public Transform Parent2Store;
	
	public MODE myMode;
	
	static List<Sprite> objectSprites;
	static List<Vector3> objectPos;

	static string sortingName = string.Empty;
	static int sortingOrder;

	public enum MODE
	{
		SAVE,
		LOAD
	}

	void Start () {

		if(Parent2Store == null)
		{
			Parent2Store = transform;

		}

		if (myMode == MODE.LOAD) {
			
			Load ();
			
		}


	}
	

	void Update () {
	
	}


	public void Save () {
		
		if (myMode != MODE.SAVE)
			return;
		
		objectSprites = new List<Sprite>();
		objectPos= new List<Vector3>();
		
		// Each child needs a SpriteRenderer; the saved sorting layer and order come from the last
		// child visited.
		foreach (Transform t in Parent2Store) {
			
			objectSprites.Add(t.GetComponent<SpriteRenderer>().sprite);
			objectPos.Add(t.transform.localPosition);

			sortingName = t.GetComponent<SpriteRenderer>().sortingLayerName;
			sortingOrder = t.GetComponent<SpriteRenderer>().sortingOrder;
		}
		
	}

	public void Load () {
		
		if (myMode != MODE.LOAD)
			return;
		
		// Null means no Save has run yet, so nothing is created.
		if (objectSprites != null) {

			for(int i = 0 ;i < objectSprites.Count ;i++)
			{
				
				GameObject item= new GameObject("store");
				
				var sr = item.AddComponent<SpriteRenderer>();

				sr.sprite = objectSprites[i];
				
				sr.sortingLayerName = sortingName;

				sr.sortingOrder = sortingOrder;

				item.transform.parent = Parent2Store;
				
				item.transform.localPosition = objectPos[i];
				
				item.transform.localScale = Vector3.one;
				
			}

			
		}
		
	}


}
