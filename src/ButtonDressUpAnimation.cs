/*
 * Dresses a target sprite when this button is clicked. The click resets and shows a flying object,
 * then sends it along a named iTween path, and iTween's completion callback runs ChangeSprite.
 * ChangeSprite swaps sprites, toggles renderers, plays a sound and respawns a win effect. With no
 * flying object assigned, ChangeSprite runs directly from the click. Awake records the flyer's
 * start position, and each click snaps the flyer back there.
 */
using UnityEngine;

public class ButtonDressUpAnimation : MonoBehaviour {

    public GameObject object2Move;
    public AudioClip clickSound, sound;

    public bool useMySprite4Object = false;

    public GameObject winEffect;
    /// <summary>
    /// Static, so all buttons of this class share it, and a new dress-up destroys the previous
    /// button's effect before spawning its own.
    /// </summary>
    private static GameObject effect;
    public SpriteRenderer[] thing2Show, thing2Hide;

    private Vector3 startPos;

    int index = -1;

    public iTween.EaseType easetype;

    public SpriteRenderer otherSR;
    public Sprite mySR4OTher;

    private SoundSay say;

    void Awake() {
        if (object2Move != null) {
            startPos = object2Move.transform.position;
        }
    }

    public float timeFly = 1;

    public bool hideOnClick = true;

    /// <summary>
    /// When useMyImage is set, the button's own UI Image sprite replaces whatever myDresses holds
    /// from the Inspector, so this GameObject then needs an Image component.
    /// </summary>
    void Start() {
        say = FindObjectOfType(typeof(SoundSay)) as SoundSay;

        if (useMyImage) {
            myDresses = GetComponent<UnityEngine.UI.Image>().sprite;
        }
    }

    void Update() {

    }

    public SpriteRenderer dressTarget, dressTarget2;
    public bool useMyImage = false;
    public Sprite myDresses;

    public void OnMouseDown() {
        if (object2Move != null) {
            // Stopping the running tween keeps it from completing, so a quick second click
            // restarts the flight from startPos instead of finishing the old one.
            iTween.Stop(object2Move);
            object2Move.transform.position = startPos;
        }

        if (clickSound != null) {
            AudioSource.PlayClipAtPoint(clickSound, Vector3.zero);
        }

        // The integer overload of Random.Range excludes the upper bound, so results 0 to 2 give a
        // one-in-three chance.
        if (say != null && Random.Range(0, 3) == 0) {
            say.Say();
        }

        if (useMySprite4Object && object2Move != null) {
            object2Move.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = GetComponent<UnityEngine.UI.Image>().sprite;
        }

        if (object2Move != null) {
            object2Move.SetActive(true);
        }

        if (object2Move != null) {
            iTween.MoveTo(object2Move, iTween.Hash("path", iTweenPath.GetPath(pathName), "time", timeFly, "oncomplete", "ChangeSprite", "oncompletetarget", gameObject, "easetype", easetype));
        } else {
            ChangeSprite();
        }
    }

    public string pathName;

    void OnMouseUp() {

    }

    public void ChangeSprite() {
        if (object2Move != null) {
            object2Move.SetActive(false);
        }

        // Show runs before hide, so a renderer listed in both arrays ends up disabled.
        showThings();
        hideThings();

        if (sound != null) {
            AudioSource.PlayClipAtPoint(sound, transform.position);
        }

        if (effect == null) {
            if (winEffect != null) {
                effect = Instantiate(winEffect, dressTarget.transform.position, Quaternion.identity) as GameObject;
            }
        } else {
            Destroy(effect.gameObject);
            if (winEffect != null) {
                effect = Instantiate(winEffect, dressTarget.transform.position, Quaternion.identity) as GameObject;
            }
        }

        dressTarget.sprite = myDresses;

        if (dressTarget2 != null) {
            dressTarget2.sprite = myDresses;
        }

        if (otherSR != null) {
            otherSR.sprite = mySR4OTher;
        }

        if (hideOnClick) {
            // Deactivating the great-grandparent also disables this component, which triggers
            // OnDisable.
            transform.parent.parent.parent.gameObject.SetActive(false);
        }
    }

    private void showThings() {
        foreach (SpriteRenderer t in thing2Show) {
            t.enabled = true;
        }
    }

    private void hideThings() {
        foreach (SpriteRenderer t in thing2Hide) {
            t.enabled = false;
        }
    }

    void OnDisable() {
        if (object2Move != null) {
            object2Move.SetActive(false);
        }

    }

}
