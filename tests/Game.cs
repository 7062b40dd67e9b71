using System;
using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds its scene under an inactive root, sets the fields as the inspector would,
/// then starts it and plays frames and the pointer. The engine stand-in is global: every test
/// starts from an empty scene and cleared PlayerPrefs.
/// </summary>
public abstract class Game
{
	protected readonly GameObject root;
	protected readonly StringWriter log = new StringWriter();

	protected Game()
	{
		Host.Reset();
		PlayerPrefs.DeleteAll();
		GamePlayManager.currentStep = GamePlayManager.STEP.MINIADD;
		Console.SetOut(log);
		root = new GameObject("root");
		root.SetActive(false);
		Add("camera", 0, 0, false).AddComponent<Camera>().gameObject.tag = "MainCamera";
	}

	/// <summary>A blank sprite, one unit square at 100 pixels a unit.</summary>
	protected static Sprite Art(string name)
	{
		Sprite s = Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f), 100);
		s.name = name;
		return s;
	}

	/// <summary>A sprite object at (x, y), under the root or the given parent; touchable has a collider.</summary>
	protected GameObject Add(string name, float x, float y, bool touchable = true, GameObject parent = null)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = (parent ?? root).transform;
		g.transform.position = new Vector3(x, y, 0);
		g.AddComponent<SpriteRenderer>().sprite = Art(name);
		if (touchable) g.AddComponent<PolygonCollider2D>();
		return g;
	}

	/// <summary>A button three levels under a menu, as the scripts that close their menu expect.</summary>
	protected GameObject InMenu(string name, float x, float y, out GameObject menu)
	{
		menu = Add("menu", x, y, false);
		return Add(name, x, y, true, Add("b", x, y, false, Add("a", x, y, false, menu)));
	}

	protected void Play()
	{
		root.SetActive(true);
		Host.Frame();
	}

	protected static Vector3 Screen(float x, float y) { return Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)); }
	protected static Vector3 Screen(GameObject g) { return Camera.main.WorldToScreenPoint(g.transform.position); }

	protected static void Click(GameObject g)
	{
		Host.PointerDown(Screen(g));
		Host.PointerUp(Screen(g));
	}

	protected static SpriteRenderer Sr(GameObject g) { return g.GetComponent<SpriteRenderer>(); }

	protected static int Count(string name) { return UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Count(t => t.name == name); }

	protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		Xunit.Assert.True(Vector3.Distance(expected, actual) <= tolerance, "expected " + expected + ", was " + actual);
	}
}
