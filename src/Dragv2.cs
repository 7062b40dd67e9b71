/*
 * Makes a 2D object draggable and returns it to its start. OnMouseDown records the grab offset and
 * switches the sprite, sorting and shown objects into a drag state. OnMouseDrag makes the object
 * follow the pointer, and OnMouseUp sets onMove so that Update slides the object back toward its
 * start. Once it is within 0.2 units of the start, Update snaps it there and reverses the
 * drag-state changes. onGoal is a public flag that this class only clears; while it is set, it
 * stops both dragging and the return. noBack skips the return.
 */
using UnityEngine;

public class Dragv2 : MonoBehaviour {
		
	public bool onGoal = false;
	/// <summary>
	/// When true, the collider is off while the object is held. On release the collider is enabled
	/// for 0.1 seconds, then EndWait turns it off and starts the return.
	/// </summary>
	public bool colJustInDrop = false;
	public bool changeSpriteOnDrag = false;
	public Sprite newSprite;
	public bool changeSorterOnDrag = true;
	public string newSortLayer = "Drag";
	public int newSorting;
	public bool changeSortOfchild = true;
	
	public bool HideChildOnMove = false;
	public bool ShowChildOnMove = false;
	public bool HideThingOnMove = false;
	public GameObject thing2Hide;
	public bool ShowThingOnMove = false;
	public GameObject thing2Show;

	public GameObject myHint;
	public bool showHintIfColliderActive = false;
	
	public bool useRange = false;
	public float maxY, minY;
	public float maxX, minX;
	
	public bool noBack = false;
	public float speedMoveBack = 10;
	
	private Vector3 screenPoint;
	private Vector3 offset;
	private Vector3 thingStartPosition;
	
	private bool onMove = false;
	private bool onTouch = false;
	
	private int tempSortLayer;
	private Sprite startSprite;
	private SpriteRenderer sr;
	
	/// <summary>
	/// The original sorting layer and order are captured in Awake only when changeSorterOnDrag is
	/// set and a renderer exists. They are restored when the object settles back at its start.
	/// </summary>
	private string mySortLayer = string.Empty;
	private int mySort ;
	
	void Awake()
	{
		thingStartPosition = transform.localPosition;
		sr = GetComponent<SpriteRenderer>();
		if(changeSpriteOnDrag)
		{
			startSprite = sr.sprite;
		}
		if(changeSorterOnDrag && sr != null)
		{
			mySortLayer = sr.sortingLayerName;
			mySort = sr.sortingOrder;
		}
	}
	
	public void setStartPoint(Vector3 x)
	{
		thingStartPosition = x;
	}
	
	public bool checkThingInAction()
	{
		// More than 2 units from the start counts as in action; with checkNearStart's 0.2 this
		// leaves a gap where neither is true.
		if(Vector3.Distance(transform.localPosition, thingStartPosition) > 2)
		{
			return true;
		}
		
		return false;
	}
	
	bool checkNearStart()
	{
		if(Vector3.Distance(transform.localPosition,thingStartPosition) < 0.2f)
		{
			return true;
		}
		
		return false;
	}
	
	void Update()
	{
		
		// One-shot: shows the hint once the collider is enabled, then clears the flag so this does
		// not repeat.
		if(showHintIfColliderActive && collider2D.enabled)
		{
			myHint.SetActive(true);
			showHintIfColliderActive = false;
		}
		
		if(changeSpriteOnDrag)
		{
			// Uses exact vector equality, so the drag sprite stays on until the return snap sets
			// the start position exactly.
			if(transform.localPosition == thingStartPosition)
			{
				if(sr.sprite != startSprite)
				{
					sr.sprite = startSprite;
				}
			}
			else
				if(sr.sprite != newSprite)
				{
					sr.sprite = newSprite;
				}
		}
		
		if(onMove)
		{
			if(!onGoal)
			{
				if(!noBack)
				{
					// Speed is in local units per second; with speedMoveBack 10, a 4-unit offset
					// takes 0.4 seconds to return.
					transform.localPosition = Vector3.MoveTowards (transform.localPosition,thingStartPosition, speedMoveBack * Time.deltaTime);
				}
				else
				{
					if(collider2D != null)
					{
						collider2D.enabled = true;
					}
					
					onMove = false;
				}
			}
			
			// Checked even when onGoal or noBack is set, so an object released near its start
			// still snaps to it and restores its drag-state changes.
			if(checkNearStart ())
			{
				
				transform.localPosition = thingStartPosition;
				
				if(myHint != null)
				{
					myHint.SetActive(true);
				}
				
				if(changeSpriteOnDrag)
				{
					GetComponent<SpriteRenderer>().sprite = startSprite;
				}
				
				if(changeSorterOnDrag)
				{
					if(sr != null)
					{
						sr.sortingLayerName = mySortLayer;
						sr.sortingOrder = mySort;
					}
					
					if(changeSortOfchild)
					{
						foreach(Transform child in transform)
						{
							if(child.GetComponent<SpriteRenderer>() != null)
							{
								child.GetComponent<SpriteRenderer>().sortingLayerName = mySortLayer;
							}
						}
					}
				}
				
				if(HideChildOnMove)
				{
					foreach(Transform child in transform)
					{
						if(child.GetComponent<SpriteRenderer>() != null)
						{
							child.GetComponent<SpriteRenderer>().enabled = true;
						}
					}
				}
				
				if(HideThingOnMove)
				{
					thing2Hide.SetActive(true);
				}
				
				if(ShowThingOnMove)
				{
					thing2Show.SetActive(false);
				}
				
				if(collider2D != null)
				{
					collider2D.enabled = true;
				}
				
				onMove = false;
			}
		}
	}
	
	public void SelfD()
	{
		onMove = false;
		onGoal = false;
		transform.localPosition = thingStartPosition;
	}

	void OnMouseDown()
	{
		if(!enabled)
		{
			return;
		}
		onTouch = true;
		onMove = false;
		// Stores the world-space offset between the object and the pointer, so the drag keeps the
		// grab point under the finger instead of jumping the centre to it.
		offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
		
		if(changeSpriteOnDrag)
		{
			GetComponent<SpriteRenderer>().sprite = newSprite;
		}
		
		if(changeSorterOnDrag)
		{
			if(sr != null)
			{
				sr.sortingLayerName = newSortLayer;
				sr.sortingOrder = newSorting;
			}
			
			if(changeSortOfchild)
			{
				foreach(Transform child in transform)
				{
					if(child.GetComponent<SpriteRenderer>() != null)
					{
						child.GetComponent<SpriteRenderer>().sortingLayerName = newSortLayer;
					}
				}
			}
		}
		
		if(HideChildOnMove)
		{
			foreach(Transform child in transform)
			{
				if(child.GetComponent<SpriteRenderer>() != null)
				{
					child.GetComponent<SpriteRenderer>().enabled = false;
				}
			}
		}
		
		if(ShowChildOnMove)
		{
			foreach(Transform child in transform)
			{					
				child.gameObject.SetActive(true);
			}
		}
		
		if(HideThingOnMove)
		{
			thing2Hide.SetActive(false);
		}
		
		if(ShowThingOnMove)
		{
			thing2Show.SetActive(true);
		}
		
		if(colJustInDrop)
		{
			collider2D.enabled = false;
		}
	}
	
	void OnMouseDrag()
	{
		if(!enabled)
		{
			return;
		}
		if(Time.timeScale == 0)
		{
			return;
		}
		onTouch = true;
		if(!onGoal)
		{	
			onMove = false;
			Vector3 curScreenPoint = new Vector3(Input.mousePosition.x,Input.mousePosition.y,screenPoint.z);
			Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
			// z is forced to 0, and when useRange is set, x and y are clamped to the min and max
			// bounds in world space.
			curPosition.z = 0;
			if(useRange)
			{
				curPosition.x = Mathf.Clamp(curPosition.x, minX, maxX);
				curPosition.y = Mathf.Clamp(curPosition.y, minY, maxY);
			}
			transform.position = curPosition;	
		}
		else
			onMove = false;
	
		// Any drag hides the hint; Update or Reset shows it again.
		if(myHint != null)
		{
			if(myHint.activeSelf)
				myHint.SetActive(false);
		}
	}
	
	void OnMouseUp()
	{
		if(!enabled)
		{
			return;
		}
		
		// The collider stays disabled during the return unless noBack is set; Update re-enables it
		// once the object is back at its start.
		if(!noBack)
		{
			if(collider2D != null )
				collider2D.enabled = false;
		}
		
		if(ShowChildOnMove)
		{
			foreach(Transform child in transform)
			{					
				child.gameObject.SetActive(false);
			}
		}

		if(colJustInDrop)
		{
			Invoke("EndWait", 0.1f);
			if(collider2D != null)
			{
				collider2D.enabled = true;
			}
		}
		else
		{
			onTouch = false;
			onMove = true;
		}
	}
	
	void EndWait()
	{
		if(collider2D != null)
		{
			collider2D.enabled = false;
		}
		onTouch = false;
		onMove = true;
	}
	
	public bool isOnTouch()
	{
		return onTouch;
	}
	
	public void Reset()
	{
		transform.localPosition = thingStartPosition;
		onGoal = false;
		onTouch = false;
		onMove = false;
		if(myHint != null)
		{
			myHint.SetActive(true);
		}
	}

	/// <summary>
	/// Makes the current position the new start and clears the drag state, so later returns come
	/// back here.
	/// </summary>
	public void ReUpdate()
	{
		thingStartPosition = transform.localPosition;
		onGoal = false;
		onTouch = false;
		onMove = false;
		
		if(myHint != null)
		{
			myHint.SetActive(true);
		}
	}

	public Vector3 getStartPos()
	{
		return thingStartPosition;
	}
	
	/// <summary>
	/// Turns the collider off and runs the release path before disabling, because OnMouseUp returns
	/// early once enabled is false.
	/// </summary>
	public void DisableMe()
	{
		collider2D.enabled = false;
		OnMouseUp();
		enabled = false;
	}
	
	public void EnableMe()
	{
		collider2D.enabled = true;
	}
	
	/// <summary>
	/// Disabling snaps the object straight to its start and hides its hint.
	/// </summary>
	void OnDisable()
	{
		transform.localPosition = thingStartPosition;

		if(myHint != null)
		{
			myHint.SetActive(false);
		}
		OnMouseUp();
	}
	
	void OnDestroy()
	{
		if(myHint != null)
		{
			Destroy(myHint);
		}
	}
	
	/// <summary>
	/// Uses exact equality, so a position that is still moving back, or is off by rounding, counts
	/// as not at the start.
	/// </summary>
	public bool isInStart()
	{
		if(transform.localPosition != thingStartPosition)
		{
			return false;
		}
		return true;
	}
}
