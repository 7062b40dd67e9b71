using UnityEngine;

/// <summary>
/// A mask drawn on the face with the pen: where the pen's tip goes over the mask, the cover
/// picture shows through.
/// </summary>
public class DrawnFinal : MonoBehaviour {

	public GameObject myPen;

	/// <summary>
	/// How far from the tip, in pixels of the cover, the pen paints.
	/// </summary>
	public int radius = 8;

	Texture2D coverText;
	Texture2D drawnText;
	SpriteRenderer sr;

	/// <summary>
	/// Sets the picture to reveal and starts a fresh, clear drawing of its size on the mask.
	/// </summary>
	public void setCoverText(Texture2D text)
	{
		coverText = text;
		drawnText = new Texture2D(text.width, text.height);
		drawnText.SetPixels(new Color[text.width * text.height]);
		drawnText.Apply();

		sr = GetComponent<SpriteRenderer>();
		sr.sprite = Sprite.Create(drawnText, new Rect(0, 0, text.width, text.height), new Vector2(0.5f, 0.5f), 100);
	}

	void Update () {

		if(myPen == null || coverText == null)
		{
			return;
		}

		// The pen's tip in the drawing's pixels; the mask is taken as unturned.
		Bounds b = sr.sprite.bounds;
		Vector3 scale = transform.lossyScale;
		Vector3 tip = myPen.transform.position - transform.position;
		int x = (int)((tip.x / scale.x - b.min.x) / b.size.x * drawnText.width);
		int y = (int)((tip.y / scale.y - b.min.y) / b.size.y * drawnText.height);

		if(x < 0 || y < 0 || x >= drawnText.width || y >= drawnText.height)
		{
			return;
		}

		for(int i = Mathf.Max(x - radius, 0); i <= Mathf.Min(x + radius, drawnText.width - 1); i++)
		{
			for(int j = Mathf.Max(y - radius, 0); j <= Mathf.Min(y + radius, drawnText.height - 1); j++)
			{
				if((i - x) * (i - x) + (j - y) * (j - y) <= radius * radius)
				{
					drawnText.SetPixel(i, j, coverText.GetPixel(i, j));
				}
			}
		}

		drawnText.Apply();
	}
}
