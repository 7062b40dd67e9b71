/*
 * Dresses a target sprite on click by flying an object straight to that target. The click stops
 * any running tween, snaps the flyer back to its Awake position, shows it and tweens it to
 * dressTarget over timeFly seconds. iTween then calls ChangeSprite on this GameObject, which hides
 * the flyer, toggles renderers, plays a sound, replaces the shared win effect and assigns
 * myDresses. With no flyer assigned, ChangeSprite runs immediately.
 */
using UnityEngine;

public class ButtonDressUpFly : MonoBehaviour {

    public GameObject object2Move;
    public AudioClip clickSound, sound;

    public bool useMySprite4Object = false;

    public GameObject winEffect;
    /// <summary>
    /// Static, so one reference is shared by all buttons of this class; each ChangeSprite destroys
    /// the last effect and, when winEffect is set, spawns a new one at dressTarget.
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
            iTween.Stop(object2Move);
            object2Move.transform.position = startPos;
        }

        if (clickSound != null) {
            AudioSource.PlayClipAtPoint(clickSound, Vector3.zero);
        }

        if (say != null && Random.Range(0, 3) == 0) {
            say.Say();
        }

        if (useMySprite4Object && object2Move != null) {
            // Copies this button's UI Image sprite onto the flyer's first child so the flying item
            // looks like the button; the flyer needs at least one child with a SpriteRenderer.
            object2Move.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = GetComponent<UnityEngine.UI.Image>().sprite;
        }

        if (object2Move != null) {
            object2Move.SetActive(true);
        }

        if (object2Move != null) {
            // The target position is read at click time, so if dressTarget moves during the
            // flight, the flyer lands where the target was when clicked.
            iTween.MoveTo(object2Move, iTween.Hash("position", dressTarget.transform.position, "time", timeFly, "oncomplete", "ChangeSprite", "oncompletetarget", gameObject, "easetype", easetype));
        } else {
            ChangeSprite();
        }
    }

    void OnMouseUp() {

    }

    public void ChangeSprite() {
        if (object2Move != null) {
            object2Move.SetActive(false);
        }

        showThings();
        hideThings();

        if (sound != null) {
            AudioSource.PlayClipAtPoint(sound, transform.position);
        }

        if (effect == null) {
            if (winEffect != null) {
                // dressTarget must be assigned, because it positions the effect here and receives
                // the sprite below.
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
        // Hides the flyer whenever this button is disabled, including through hideOnClick, so it
        // is not left visible mid-flight.
        if (object2Move != null) {
            object2Move.SetActive(false);
        }

    }

}
