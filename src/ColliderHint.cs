using UnityEngine;

/// <summary>
/// A hint that points at this touchable object: hidden once the object is touched, shown again
/// by Reset (MoveEffect calls it when the object has moved into place).
/// </summary>
public class ColliderHint : MonoBehaviour {

	public GameObject myHint;

	void OnMouseDown()
	{
		if(myHint != null)
		{
			myHint.SetActive(false);
		}
	}

	public void Reset()
	{
		if(myHint != null)
		{
			myHint.SetActive(true);
		}
	}
}
