/*
 * Holds the global gameplay step, starting at MINIADD, for other scripts.
 */
using UnityEngine;

public class GamePlayManager : MonoBehaviour {

    public static STEP currentStep = STEP.MINIADD;

    public enum STEP
    {
        TEXTEDITOR,
        NOPE,
        MINIADD
    }

}
