// Stand-in for the Unity player's loop: the scene's objects, the messages, the frame, the timers,
// the level load, and the host's few calls (class Host, not Unity API).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Scene
	{
		internal class Timer
		{
			public double at;
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public Object target;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<Timer> timers = new List<Timer>();
		internal static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static double time;
		internal static string pendingLevel;
		internal static bool quit, pressed, released, held;
		internal static GameObject mouseTarget;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Sends a message to a MonoBehaviour: its method of that name, at any access level.</summary>
		internal static void Send(Component c, string name)
		{
			if (!(c is MonoBehaviour)) return;
			Type type = c.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type k = type; m == null && k != typeof(MonoBehaviour); k = k.BaseType)
					m = k.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[(type, name)] = m;
			}
			// As in Unity, an exception in a script is logged and the frame goes on.
			try { m?.Invoke(c, null); }
			catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
		}

		/// <summary>Awake on the first activation, then OnEnable/OnDisable as the behaviour's state turns.</summary>
		internal static void Refresh(Behaviour b)
		{
			if (b == null || b.destroyed) return;
			if (!b.awoken && b.gameObject.activeInHierarchy)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			bool on = b.awoken && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;
			if (on != b.enabledState)
			{
				b.enabledState = on;
				Send(b, on ? "OnEnable" : "OnDisable");
			}
		}

		internal static void Refresh(GameObject g)
		{
			foreach (Component c in g.comps.ToArray()) Refresh(c as Behaviour);
			foreach (Transform t in g.transform.children.ToArray()) Refresh(t.gameObject);
		}

		internal static GameObject Clone(GameObject original)
		{
			GameObject g = new GameObject(original.name) { tag = original.tag, active = original.active };
			g.comps.Clear();
			foreach (Component c in original.comps.Where(c => !c.destroyed)) g.comps.Add(c.CloneTo(g));
			g.transform = (Transform)g.comps[0];
			foreach (Transform child in original.transform.children)
			{
				Transform t = Clone(child.gameObject).transform;
				t._parent = g.transform;
				g.transform.children.Add(t);
			}
			return g;
		}

		internal static void Kill(Object o)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (Transform t in g.transform.children.ToArray()) Kill(t.gameObject);
				foreach (Component c in g.comps.ToArray()) if (!(c is Transform)) Kill(c);
				g.destroyed = g.transform.destroyed = true;
				g.transform._parent?.children.Remove(g.transform);
				objects.Remove(g);
				return;
			}
			Behaviour b = o as Behaviour;
			if (b != null && b.enabledState)
			{
				b.enabledState = false;
				Send(b, "OnDisable");
			}
			if (b != null && b.awoken) Send(b, "OnDestroy");
			o.destroyed = true;
			(o as Component)?.go.comps.Remove((Component)o);
		}

		internal static void Resume(Timer t)
		{
			if (t.owner == null || !t.owner.gameObject.activeInHierarchy || !t.routine.MoveNext()) return;
			WaitForSeconds wait = t.routine.Current as WaitForSeconds;
			t.at = time + (wait != null ? wait.seconds : 0);
			timers.Add(t);
		}

		static void SendMouse(string message)
		{
			if (mouseTarget != null) mouseTarget.SendMessage(message);
		}

		/// <summary>The topmost active, enabled collider under the pointer: highest sortingOrder, the later one on a tie.</summary>
		static GameObject Pick()
		{
			if (Camera.main == null) return null;
			GameObject best = null;
			int order = int.MinValue;
			foreach (RaycastHit2D h in Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero))
			{
				SpriteRenderer sr = h.collider.GetComponent<SpriteRenderer>();
				int o = sr != null ? sr.sortingOrder : 0;
				if (o >= order) { order = o; best = h.collider.gameObject; }
			}
			return best;
		}

		internal static void Frame()
		{
			if (quit) return;
			Time.unscaledDeltaTime = Host.frameTime;
			Time.deltaTime = Host.frameTime * Time.timeScale;
			time += Time.deltaTime;

			Input.down = pressed;
			Input.up = released;
			pressed = released = false;
			if (Input.down)
			{
				mouseTarget = Pick();
				SendMouse("OnMouseDown");
			}
			else if (held) SendMouse("OnMouseDrag");
			if (Input.up)
			{
				SendMouse("OnMouseUp");
				mouseTarget = null;
			}

			MonoBehaviour[] all = objects.SelectMany(g => g.comps).OfType<MonoBehaviour>().ToArray();
			foreach (MonoBehaviour b in all)
				if (b.enabledState && !b.started) { b.started = true; Send(b, "Start"); }
			foreach (MonoBehaviour b in all)
				if (b.enabledState && b.started) Send(b, "Update");

			foreach (Timer t in timers.ToArray())
			{
				if (t.at > time + 1e-4) continue;
				if (!timers.Remove(t)) continue;
				if (t.routine != null) Resume(t);
				else if (t.method != null) { if (t.owner != null) Send(t.owner, t.method); }
				else Object.Destroy(t.target);
			}

			while (doomed.Count > 0)
			{
				Object o = doomed[0];
				doomed.RemoveAt(0);
				Kill(o);
			}

			if (pendingLevel != null)
			{
				string level = pendingLevel;
				Clear();
				Application.loadedLevelName = level;
				if (builders.TryGetValue(level, out Action build)) build();
			}
		}

		internal static void Clear()
		{
			foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToArray()) Kill(g);
			timers.Clear();
			doomed.Clear();
			pendingLevel = null;
			mouseTarget = null;
		}
	}

	/// <summary>
	/// The host's part, not Unity API: what the Unity player does around the scripts. Builders
	/// make a scene under an inactive root and activate it; frames and the pointer drive it.
	/// </summary>
	public static class Host
	{
		public const float frameTime = 1 / 60f;

		public static void Frame() { Scene.Frame(); }
		public static void Run(float seconds) { for (int i = (int)Math.Round(seconds / frameTime); i > 0; i--) Scene.Frame(); }

		/// <summary>Each pointer call is one frame with the pointer at that screen point.</summary>
		public static void PointerDown(Vector3 screen) { Input.mousePosition = screen; Scene.pressed = Scene.held = true; Scene.Frame(); }
		public static void PointerMove(Vector3 screen) { Input.mousePosition = screen; Scene.Frame(); }
		public static void PointerUp(Vector3 screen) { Input.mousePosition = screen; Scene.released = true; Scene.held = false; Scene.Frame(); }

		/// <summary>Application.LoadLevel(name) calls this builder once the old scene is gone.</summary>
		public static void AddScene(string name, Action build) { Scene.builders[name] = build; }
		public static bool HasQuit { get { return Scene.quit; } }

		/// <summary>An empty scene, for tests: objects destroyed, time, input and level forgotten.</summary>
		public static void Reset()
		{
			Scene.Clear();
			Scene.builders.Clear();
			Scene.time = 0;
			Scene.quit = Scene.held = false;
			Time.timeScale = 1;
			AudioListener.volume = 1;
			Application.loadedLevelName = "";
		}
	}
}
