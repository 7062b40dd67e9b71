// Stand-in for the rest of the Unity engine that the scripts call: time, input, camera, 2D
// physics, sprites and textures, the audio device, PlayerPrefs, Random, Debug, Application.
// There is no screen and no sound: state is read off the objects, and sounds are logged.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Input
	{
		internal static bool down, up;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
	}

	public static class Screen
	{
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	/// <summary>Orthographic, looking down z.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main { get { return Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); } }
		float unit { get { return 2 * orthographicSize / Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / unit + Screen.width / 2f, (p.y - c.y) / unit + Screen.height / 2f, p.z - c.z);
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		/// <summary>With a zero direction: every active, enabled collider containing the point.</summary>
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
		{
			return Scene.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider2D>())
				.Where(c => c.enabled && c.Contains(origin)).Select(c => new RaycastHit2D { collider = c }).ToArray();
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		internal virtual Bounds? area { get { return null; } }
		/// <summary>Axis-aligned: the collider's area, scaled by the transform, about its position.</summary>
		internal bool Contains(Vector2 p)
		{
			if (area == null) return false;
			Vector3 s = transform.lossyScale, at = transform.position, c = area.Value.center, size = area.Value.size;
			return Math.Abs(p.x - at.x - c.x * s.x) * 2 <= Math.Abs(size.x * s.x) && Math.Abs(p.y - at.y - c.y * s.y) * 2 <= Math.Abs(size.y * s.y);
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override Bounds? area { get { return new Bounds(Vector3.zero, size); } }
	}

	/// <summary>Its shape is taken as its sprite's bounds.</summary>
	public class PolygonCollider2D : Collider2D
	{
		internal override Bounds? area
		{
			get
			{
				SpriteRenderer sr = GetComponent<SpriteRenderer>();
				return sr != null && sr.sprite != null ? sr.sprite.bounds : (Bounds?)null;
			}
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class Animator : Behaviour { }
	public class ParticleSystem : Component { }

	public class Texture2D : Object
	{
		Color[] pixels;
		public int width { get; private set; }
		public int height { get; private set; }
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
		public void SetPixels(Color[] colors) { colors.CopyTo(pixels, 0); }
		public void Apply() { }
	}

	public class Sprite : Object
	{
		Vector2 pivot;
		float pixelsPerUnit;
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		/// <summary>The pivot is normalized, as in Unity: (0.5, 0.5) is the centre.</summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
		}
		public Bounds bounds
		{
			get
			{
				Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0);
				return new Bounds(new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0), size);
			}
		}
	}

	/// <summary>The audio device's stand-in: nothing is heard, a clip played at a point is logged.</summary>
	public class AudioClip : Object
	{
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name };
		}
	}

	public class AudioSource : Behaviour
	{
		bool playing;
		public AudioClip clip;
		public bool isPlaying { get { return playing && enabled; } }
		public void Play() { playing = true; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Debug.Log("PlayClipAtPoint " + clip.name); }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>Kept for the run.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) { return ints.TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void Save() { }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		/// <summary>[min, max); with max below min, (max, min], without throwing.</summary>
		public static int Range(int min, int max) { return min <= max ? (min == max ? min : rng.Next(min, max)) : rng.Next(max + 1, min + 1); }
		public static float Range(float min, float max) { return min + (max - min) * (float)rng.NextDouble(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>At the end of the frame the scene is destroyed and the host's builder for the name runs.</summary>
		public static void LoadLevel(string name) { Scene.pendingLevel = name; }
		public static void Quit() { Scene.quit = true; }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
		public void SetNativeSize() { rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height); }
	}

	/// <summary>Its onClick is the host's: the host calls the handler as Unity's event system would.</summary>
	public class Button : MonoBehaviour
	{
		public Image image { get { return GetComponent<Image>(); } }
	}
}
