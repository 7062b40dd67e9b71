using UnityEngine;

public class GamePlayManageChangeStep : MonoBehaviour {

    public GamePlayManager.STEP myStep;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

    /// <summary>
    /// Sets the shared step, which decides whether sticker touches and the edit dialog stay active.
    /// </summary>
    public void DoChange()
    {
        GamePlayManager.currentStep = myStep;
    }

}
