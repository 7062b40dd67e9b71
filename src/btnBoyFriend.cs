using UnityEngine;

public class btnBoyFriend : MonoBehaviour {
    public Sprite turnOff;
    public Sprite turnOn;

    public GameObject boy;

    SpriteRenderer sr;
	// Use this for initialization
	void Start () {
        sr = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
	
        // The icon follows the figure's state every frame, so it stays correct even if boy is
        // toggled elsewhere.
        if(boy.activeSelf)
        {
            sr.sprite= turnOff;
        }
        else
        {

            sr.sprite = turnOn;
        }

	}

	void OnMouseDown()
	{

		boy.SetActive(!boy.activeSelf);

	}
}
