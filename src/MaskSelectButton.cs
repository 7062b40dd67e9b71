using UnityEngine;

public class MaskSelectButton : MonoBehaviour {

	public GameObject penOBject;

	public AudioClip auClick;
		
	public Texture2D myText;
	
	DrawnFinal [] masks;

	void Awake () {
		
		// Found in Awake, while all masks are still active, because FindObjectsOfType skips
		// inactive objects; hidden in Start, once every button has found them.
		masks = FindObjectsOfType(typeof(DrawnFinal)) as DrawnFinal[];
		
	}

	Vector3 penStartPos;
	void Start () {

		foreach(DrawnFinal mask in masks)
		{

				mask.gameObject.SetActive(false);

		}
		
		penStartPos = penOBject.transform.position;

		
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	
	public DrawnFinal myDrawn;
	public void OnClickAction()
	{
		
		if(auClick != null)
		{
			AudioSource.PlayClipAtPoint(auClick,Vector3.zero);
		}
		
		penOBject.transform.position = penStartPos;
		
		penOBject.SetActive(true);
		
		foreach(DrawnFinal mask in masks)
			
			mask.gameObject.SetActive(false);
		
		myDrawn.myPen = penOBject;
		
		myDrawn.gameObject.SetActive(true);
		
		myDrawn.setCoverText(myText);

		// Closes the picker panel three levels up, so this button must sit at that depth.
		transform.parent.parent.parent.gameObject.SetActive(false);

	}
	
}
