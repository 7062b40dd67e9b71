using UnityEngine;

/// <summary>
/// Shows the character chosen with nextScene (updateChar) and hides the others.
/// </summary>
public class CharLoader : MonoBehaviour {

	public enum My_Char
	{
		GIRL1,
		GIRL2,
		GIRL3
	}

	/// <summary>
	/// Static, so the choice made in one scene is read in the next.
	/// </summary>
	public static My_Char currentChar = My_Char.GIRL1;

	/// <summary>
	/// One object a character, in the order of My_Char.
	/// </summary>
	public GameObject[] chars;

	void Start () {

		for (int i = 0; i < chars.Length; i++) {

			chars[i].SetActive(i == (int)currentChar);

		}

	}

}
