using UnityEngine;

/// <summary>
/// Quits the application when clicked; does nothing in the editor.
/// </summary>
public class ExitClick : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseDown()
	{
		Application.Quit();
	}
}
