/*
 * Spawns a copy of a sample object carrying this button's sprite into the item holder, either as a
 * world sprite with a trigger collider on the item layer or as a UI Image sized to its sprite,
 * then hides the menu three levels up.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniItemMaker : MonoBehaviour {
	
	/// <summary>
	/// Shared with MiniItemEventManager, which only picks sprites on this layer.
	/// </summary>
	public static string layer = "Items";
	
	
	public bool useFeetSpciel = false; 
	
	public Transform papaOfItems;
	
	public GameObject itemSample;
	
	public Sprite itemSprite;

	public AudioClip soundOnClick;

	// Use this for initialization
	void Start () {

		if(itemSprite ==  null)
		{
			// Falls back to the Button's own image, so the spawned item looks like the button that
			// made it.
			itemSprite =  GetComponent<Button>().image.sprite;
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SpawnItem() {

		if(soundOnClick != null)
		{
			AudioSource.PlayClipAtPoint(soundOnClick,Vector3.zero);
		}
		
		GameObject item=(GameObject)Instantiate(itemSample, Vector3.zero, Quaternion.identity);
		

		var sr = item.GetComponent<SpriteRenderer>();
		
		
		if (sr != null) {
			
			
			if(useFeetSpciel)
			{

				
			}else{
				
				item.transform.parent = papaOfItems;
			
			}

			item.transform.localPosition = new Vector3(Random.Range(-0.1f ,0.1f),Random.Range(-0.1f ,0.1f),0);
			
			sr.sprite = itemSprite;
			
			sr.sortingLayerName = layer;
			
			// Order equals the item holder's child count, so each new sticker draws above earlier ones.
			// For example, the fourth child gets 4.
			sr.sortingOrder = papaOfItems.childCount;
			
			// This trigger collider is what MiniItemEventManager's point raycast hits to select
			// the item.
			item.AddComponent(typeof(PolygonCollider2D));
			
			
			item.collider2D.isTrigger =true;
			
		} else {
			
			var image = item.GetComponent<Image>();
			image.sprite = itemSprite;
			image.transform.SetParent(papaOfItems, false);
			
			float x = Random.Range(-100,-200);
			
			// Integer Random.Range excludes its upper bound, so this is a coin flip between 0 and
			// 1 that moves x to between 100 and 200.
			if(Random.Range(0,2) == 0)
			{
				x = Random.Range(100,200);
			}
			
			
			image.transform.localPosition = new Vector3(x,Random.Range(-100.5f ,100.5f),0);
			
			// Native size is set first, so the box collider below matches the sprite's pixel size.
			image.SetNativeSize();
			
			image.gameObject.GetComponent<BoxCollider2D>().size = image.rectTransform.sizeDelta;
			
		}
		



		transform.parent.parent.parent.gameObject.SetActive(false);

	}


	
}
