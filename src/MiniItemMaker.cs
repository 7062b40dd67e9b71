using UnityEngine;
using UnityEngine.UI;

public class MiniItemMaker : MonoBehaviour {
	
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
		
		GameObject head=(GameObject)Instantiate(itemSample, Vector3.zero, Quaternion.identity);
		

		var sr = head.GetComponent<SpriteRenderer>();
		
		
		if (sr != null) {
			
			
			if(useFeetSpciel)
			{

				
			}else{
				
				head.transform.parent = papaOfItems;
			
			}

			// A small random offset keeps repeated spawns from landing exactly on top of each
			// other.
			head.transform.localPosition = new Vector3(Random.Range(-0.1f ,0.1f),Random.Range(-0.1f ,0.1f),0);
			
			sr.sprite = itemSprite;
			
			sr.sortingLayerName = layer;
			
			// Order equals the item holder's child count, so each new sticker draws above earlier ones.
			// For example, the fourth child gets 4.
			sr.sortingOrder = papaOfItems.childCount;
			
			head.AddComponent(typeof(PolygonCollider2D));
			
			
			// A trigger, so stickers don't collide with each other.
			head.collider2D.isTrigger =true;
			
		} else {
			
			var temp2 = head.GetComponent<Image>();
			temp2.sprite = itemSprite;
			temp2.transform.SetParent(papaOfItems, false);
			
			float ss = Random.Range(-100,-200);
			
			if(Random.Range(0,2) == 0)
			{
				// On a coin flip the sticker goes right, 100 to 199 units from centre.
				ss = Random.Range(100,200);
			}
			
			
			temp2.transform.localPosition = new Vector3(ss,Random.Range(-100.5f ,100.5f),0);
			
			temp2.SetNativeSize();
			
			// The collider matches the image's native size so taps hit the whole sticker.
			temp2.gameObject.GetComponent<BoxCollider2D>().size = new Vector3(temp2.rectTransform.sizeDelta.x,temp2.rectTransform.sizeDelta.y,0);
			
		}
		



		// Closes the item menu three levels up.
		transform.parent.parent.parent.gameObject.SetActive(false);

	}


	
}
