/*
 * Copies the sprites and local positions of a holder's active children into static lists on Save,
 * and on Load rebuilds them as new sprite objects under this instance's holder, so a LOAD-mode
 * instance in a later scene can restore what a SAVE-mode one recorded.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemSave2 : MonoBehaviour {

	public Transform Parent2Store;

	public MODE myMode;

	/// <summary>
	/// Static, so every instance of this class shares one snapshot; Save replaces it, and it stays
	/// null until the first Save.
	/// </summary>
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

		foreach (Transform t in Parent2Store) {

			if(t.gameObject.activeSelf)
			{
				
				objectSprites.Add(t.GetComponent<SpriteRenderer>().sprite);
				objectPos.Add(t.transform.localPosition);

				// Overwritten for each child, so the layer and order kept are those of the last
				// active child, and Load gives them to every rebuilt object.
				sortingName = t.GetComponent<SpriteRenderer>().sortingLayerName;
				sortingOrder = t.GetComponent<SpriteRenderer>().sortingOrder;
			}
		}

	}

	public void Load () {

		if (myMode != MODE.LOAD)
			return;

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
