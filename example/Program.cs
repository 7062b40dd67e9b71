// The start: does the Unity player's part for one dress-up scene. It builds the scene in code as
// the inspector would have set it, plays a few clicks, a drag and a scene change through the
// host's pointer calls and frames, and prints what changed. Blank sprites stand in for the art.
using System;
using System.Linq;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Builds a blank square sprite of the given pixel size at 100 pixels per unit with a centred
	/// pivot, so 200 gives a 2 by 2 world-unit sprite; the name makes the printed output show which
	/// sprite an object holds.
	/// </summary>
	static Sprite Blank(string name, int size)
	{
		Sprite s = Sprite.Create(new Texture2D(size, size), new Rect(0, 0, size, size), new Vector2(0.5f, 0.5f), 100);
		s.name = name;
		return s;
	}

	/// <summary>A sprite object; with touch, it takes a collider of its sprite's shape.</summary>
	static GameObject Make(string name, Transform parent, float x, float y, Sprite sprite, bool touch = false)
	{
		GameObject g = new GameObject(name);
		// The parent is set before the position, so x and y are world coordinates: a row three
		// levels under objects at x 3 still sits at world x 3, not 9.
		g.transform.parent = parent;
		g.transform.position = new Vector3(x, y, 0);
		g.AddComponent<SpriteRenderer>().sprite = sprite;
		// The collider is added after the sprite, so its shape has a sprite to follow.
		if (touch) g.AddComponent<PolygonCollider2D>();
		return g;
	}

	/// <summary>
	/// With the camera at (0, 0, -10) and a 1024 by 768 screen of 10 world units high, one unit is
	/// 76.8 pixels: (3, 2) maps to (742.4, 537.6).
	/// </summary>
	static Vector3 Screen(GameObject g) { return Camera.main.WorldToScreenPoint(g.transform.position); }

	/// <summary>
	/// Down and up at the same point, each one frame, make a tap on whatever lies there.
	/// </summary>
	static void Click(GameObject g)
	{
		Host.PointerDown(Screen(g));
		Host.PointerUp(Screen(g));
	}

	static void PrintStickers(string title)
	{
		// Finds the first active object of that name, so after the level change it reads the new
		// scene's stickers.
		Transform stickers = GameObject.Find("stickers").transform;
		Console.WriteLine(title + ": " + string.Join(", ", stickers.Cast<Transform>().Select(t => t.GetComponent<SpriteRenderer>().sprite.name + " at " + t.localPosition + " scale " + t.localScale)));
	}

	static void Main()
	{
		GameObject root = new GameObject("scene");
		// The root stays inactive while the fields are filled, so no Awake or OnEnable runs on a
		// half-wired component; activating it at the end starts them all at once.
		root.SetActive(false);
		// The tag lets Camera.main find this camera, which Screen and every pointer call need.
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.transform.parent = root.transform;
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();

		GameObject prefabs = new GameObject("prefabs");
		prefabs.transform.parent = root.transform;
		// Kept inactive, the sample sticker is neither shown nor touched and its scripts do not
		// run.
		prefabs.SetActive(false);
		GameObject sample = Make("sticker", prefabs.transform, 0, 0, null);

		Make("girl", root.transform, 0, 0, Blank("girl", 200));
		SpriteRenderer dress = Make("dress", root.transform, 0, 0, Blank("dress0", 100)).GetComponent<SpriteRenderer>();
		// Order 1 puts the dress above the girl, which keeps order 0.
		dress.sortingOrder = 1;

		// The menu closes three levels above each dress button.
		Transform row = Make("row", Make("panel", Make("menu", root.transform, 3, 0, null).transform, 3, 0, null).transform, 3, 0, null).transform;
		GameObject[] dressButtons = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			// Buttons and their fliers stand at y 2 and 0, from 2 - 2 * i.
			dressButtons[i] = Make("dressButton" + (i + 1), row, 3, 2 - 2 * i, Blank("icon", 80), true);
			ButtonDressUpFly fly = dressButtons[i].AddComponent<ButtonDressUpFly>();
			fly.object2Move = Make("flier" + (i + 1), root.transform, 3, 2 - 2 * i, Blank("flier", 80));
			fly.dressTarget = dress;
			fly.myDresses = Blank("dress" + (i + 1), 100);
			fly.timeFly = 0.5f;
			// One empty array serves for both lists.
			fly.thing2Show = fly.thing2Hide = new SpriteRenderer[0];
		}

		Transform stickers = Make("stickers", root.transform, 0, 0, null).transform;
		ItemsSave save = Make("save", root.transform, 0, 0, null).AddComponent<ItemsSave>();
		save.Parent2Store = stickers;
		Transform itemRow = Make("itemRow", Make("itemPanel", Make("itemMenu", root.transform, -3, 0, null).transform, -3, 0, null).transform, -3, 0, null).transform;
		MiniItemMaker maker = Make("stickerButton", itemRow, -3, 0, Blank("star", 50)).AddComponent<MiniItemMaker>();
		maker.papaOfItems = stickers;
		maker.itemSample = sample;
		maker.itemSprite = Blank("star", 50);

		GameObject dialog = Make("dialog", root.transform, 0, 0, null);
		dialog.SetActive(false);
		root.AddComponent<MiniItemEventManager>().DialogConfig = dialog;
		GameObject[] edit = new GameObject[3];
		MiniItemManager.Action[] actions = { MiniItemManager.Action.zoomBig, MiniItemManager.Action.rotaionR, MiniItemManager.Action.del };
		for (int i = 0; i < 3; i++)
		{
			edit[i] = Make(actions[i].ToString(), dialog.transform, 1 + i, 0.5f, Blank("edit", 40), true);
			// Order 50 puts the edit buttons above any sticker under the pointer, since the pick
			// takes the highest order.
			edit[i].GetComponent<SpriteRenderer>().sortingOrder = 50;
			edit[i].AddComponent<MiniItemManager>().myAction = actions[i];
		}

		GameObject music = Make("music", root.transform, 0, 0, null);
		// One second of mono sound at 44100 samples a second.
		music.AddComponent<AudioSource>().clip = AudioClip.Create("music", 44100, 1, 44100, false);
		music.AddComponent<GameManager>();
		GameObject sound = Make("soundButton", root.transform, -4, 3, Blank("sound", 60), true);
		sound.AddComponent<SoundButtonScript>();
		GameObject next = Make("nextButton", root.transform, 4, -3, Blank("next", 60), true);
		nextScene ns = next.AddComponent<nextScene>();
		ns.nameLever = "second";
		ns.thing2Destroy = new GameObject[0];

		Host.AddScene("second", () =>
		{
			GameObject second = new GameObject("second scene");
			second.SetActive(false);
			GameObject stickers2 = Make("stickers", second.transform, 0, 0, null);
			stickers2.AddComponent<ItemsSave>().myMode = ItemsSave.MODE.LOAD;
			second.SetActive(true);
		});

		root.SetActive(true);
		// This first frame runs Start on every enabled behaviour.
		Host.Frame();
		Console.WriteLine("dress: " + dress.sprite.name + "; music playing: " + music.GetComponent<AudioSource>().isPlaying);

		foreach (GameObject button in dressButtons)
		{
			// The menu opens again, as its tab would open it.
			row.parent.parent.gameObject.SetActive(true);
			Click(button);
			// 0.6 s is 36 frames at 1/60 s, a little longer than the 0.5 s timeFly.
			Host.Run(0.6f);
			Console.WriteLine("pressed " + button.name + ": dress " + dress.sprite.name + ", menu shown: " + row.parent.parent.gameObject.activeSelf);
		}

		for (int i = 0; i < 2; i++)
		{
			itemRow.parent.parent.gameObject.SetActive(true);
			// SpawnItem is called directly, as the button's click would call it.
			maker.SpawnItem();
			Host.Frame();
		}
		PrintStickers("two stickers placed");

		// A touch picks the topmost sticker, the second, and drags it; the dialog opens beside it.
		Host.PointerDown(Screen(stickers.GetChild(1).gameObject));
		// World (-2, -2) is screen (358.4, 230.4); the move is a frame with the pointer held.
		Host.PointerMove(Camera.main.WorldToScreenPoint(new Vector3(-2, -2, 0)));
		Host.PointerUp(Camera.main.WorldToScreenPoint(new Vector3(-2, -2, 0)));
		// edit[0] carries the zoomBig action.
		Click(edit[0]);
		PrintStickers("second dragged to (-2, -2) and zoomed");

		Click(sound);
		Console.WriteLine("sound switched: volume " + AudioListener.volume);

		Click(next);
		// 1.5 s is 90 frames; a level load takes effect at the end of a frame.
		Host.Run(1.5f);
		Console.WriteLine("loaded level: " + Application.loadedLevelName);
		PrintStickers("rebuilt there");
	}
}
