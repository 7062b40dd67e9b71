/*
 * Opens a panel. A press deactivates every sibling of myGUI except those named Button, keeps the
 * parent active, plays a click sound, deactivates thing2Diss and then activates myGUI.
 * OnClickAction lets a UI button trigger the same path.
 */
using UnityEngine;

public class ButtonShowGUI : MonoBehaviour {
	
	public GameObject myGUI;
	Vector3 startPos;
	public AudioClip clickSound;
	
	public bool useMoveEffect = true;
	
	public iTween.EaseType easetype;

	public GameObject[] thing2Diss;

	// Use this for initialization
	void Start () {
		startPos = myGUI.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void OnClickAction()
	{
		OnMouseDown();
	}
	
	void OnMouseDown()
	{
		if(myGUI.transform.parent != null)
		foreach(Transform child in myGUI.transform.parent)
		{
			// myGUI is also one of these children, but it is reactivated at the end.
			if(child.name != "Button")
			child.gameObject.SetActive(false);
		}
		
		if(myGUI.transform.parent != null)
			myGUI.transform.parent.gameObject.SetActive(true);
		
		if(clickSound != null)
					AudioSource.PlayClipAtPoint(clickSound,Vector3.zero);
					
		foreach(GameObject thing in thing2Diss)
		{
			thing.SetActive(false);
		}
		if(useMoveEffect)
		{			
			myGUI.SetActive(true);
		}
		else
		{
			myGUI.SetActive(true);
		}
	}

	void OnMouseUp()
	{
	
	}
}
