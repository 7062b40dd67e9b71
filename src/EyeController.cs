using UnityEngine;

public class EyeController : MonoBehaviour {

	// Use this for initialization
	Vector3 center;
	void Start () {
	center = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
	Vector3 mousepos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
	mousepos.z = 0;
	Vector3 targetpos = transform.parent.InverseTransformPoint(mousepos) - center;

	// The offset is scaled to a fixed 0.08 radius. A zero offset divides by zero and gives NaN.
	targetpos = targetpos/targetpos.magnitude;
	targetpos *= 0.08f;
	transform.localPosition = center + targetpos;

	}

}
