/*
 * Moves the object with iTween from a start position to an end position. Each is given either by a
 * Transform or by an offset from where the object was placed in the scene. Awake places the object
 * at the start and fixes the end before Start plays the move. On completion, Dragv2 and
 * ColliderHint on the same object are updated if present.
 */
using UnityEngine;

public class MoveEffect : MonoBehaviour {

	public bool playOnClick;
	public bool playOnStart = true;
	public enum STARTPOSTIONMODE
	{
		USEOFFSETPOS,
		USEDIRECTPOS,	
	}
	public STARTPOSTIONMODE StartMode;
	public STARTPOSTIONMODE EndMode;

	public Transform startPoint;
	public Vector3 startOffsetPos;

	public Transform endPoint;
	public Vector3 endOffsetPos;

	public bool isLocal;
	public iTween.LoopType looptype;
	public iTween.EaseType easetype;
	public float time;
	public float delay;

	Vector3 endP;



	// Use this for initialization
	void Awake () {
	
		// This is captured before moving, so both offsets are measured from the scene placement.
		// For example, placed at (2,0,0) with startOffsetPos (0,-5,0) and a zero endOffsetPos, the
		// object starts at (2,-5,0) and moves back to (2,0,0).
		Vector3 placedPos = transform.position;

		if (StartMode == STARTPOSTIONMODE.USEDIRECTPOS) {
				// USEDIRECTPOS needs startPoint assigned, and the end mode likewise needs
				// endPoint.
				transform.position = startPoint.position;
		}
		
		if (StartMode == STARTPOSTIONMODE.USEOFFSETPOS) {
				transform.position =  placedPos + startOffsetPos;
		}
		
		if (EndMode == STARTPOSTIONMODE.USEDIRECTPOS) {
			endP = endPoint.position;
		}
		
		if (EndMode == STARTPOSTIONMODE.USEOFFSETPOS) {
			endP = placedPos + endOffsetPos;
		}
		
	}
	
	void Start () {
		if (playOnStart){
		doAction();
		}
	}

	/// <summary>
	/// iTween calls this by name when the move ends. It records the resting localPosition for Dragv2.
	/// </summary>
	void onC() {
	
		Dragv2 _drag = GetComponent <Dragv2>();
		if(_drag != null)
			{
				_drag.setStartPoint(transform.localPosition);
			}
			ColliderHint _colliderHint = GetComponent <ColliderHint>();
			if(_colliderHint != null)
			{
			_colliderHint.Reset();
			}

	
	}

	void Update () {
	
	}

	void OnMouseDown()
	{
		if (playOnClick == true) {
						doAction();
		}
	}

	void	doAction	(){
		// endP is fixed once in Awake, so each click moves toward the same target rather than
		// further along.
		iTween.MoveTo(gameObject, iTween.Hash("position", endP, 
		                                      "easetype", easetype, 
		                                      "time", time,
		                                      "delay", delay,
		                                      "oncomplete", "onC",
		                                      "looptype", looptype,
		                                      "islocal", isLocal));
	
	}
}
