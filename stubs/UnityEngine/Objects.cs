// Stand-in for Unity's object model (Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour): just the members that the scripts call, behaving as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;
		public virtual string name { get { return _name; } set { _name = value; } }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) { return Alive(a) ? ReferenceEquals(a, b) : !Alive(b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Clones a GameObject with its children and components; Awake runs in the clone.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be cloned here: a component passed in throws on this cast,
			// where Unity clones the component's whole object.
			GameObject clone = Scene.Clone((GameObject)original);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Scene.Refresh(clone);
			return clone;
		}

		/// <summary>Destroys at the end of the frame: a GameObject with its children, a component alone.</summary>
		public static void Destroy(Object obj) { if (Alive(obj)) Scene.doomed.Add(obj); }
		public static void Destroy(Object obj, float t) { Scene.timers.Add(new Scene.Timer { at = Scene.time + t, target = obj }); }

		public static Object[] FindObjectsOfType(Type type)
		{
			// Only components are searched, so typeof(GameObject) gives an empty array here,
			// unlike Unity, which returns the active GameObjects.
			Component[] found = Scene.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps)
				.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
			Array typed = Array.CreateInstance(type, found.Length);
			Array.Copy(found, typed, found.Length);
			return (Object[])typed;
		}
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; internal set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			// Every object gets a RectTransform, so UI components find theirs.
			transform = new RectTransform { go = this };
			comps.Add(transform);
			Scene.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; Scene.Refresh(this); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.go = this;
			comps.Add(c);
			Scene.Refresh(c as Behaviour);
			return c;
		}
		public T GetComponent<T>() where T : Component { return GetComponents<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() where T : Component { return comps.OfType<T>().Where(c => !c.destroyed).ToArray(); }
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			// Inactive children are searched too, unlike Unity's GetComponentsInChildren without
			// includeInactive, which skips them.
			return GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

		/// <summary>Calls the named method, at any access level, on every MonoBehaviour here.</summary>
		public void SendMessage(string methodName)
		{
			// A message with no receiver is dropped silently here, while Unity's default logs an
			// error.
			foreach (Component c in comps.ToArray()) Scene.Send(c, methodName);
		}

		/// <summary>
		/// The name is matched as a whole here; Unity also takes a path with slashes.
		/// </summary>
		public static GameObject Find(string name) { return Scene.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Scene.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Collider2D collider2D { get { return go.collider2D; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		internal virtual Component CloneTo(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.go = owner;
			if (c is Behaviour b) b.awoken = b.enabledState = b.started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		internal bool awoken, enabledState, started;
		public bool enabled { get { return _enabled; } set { _enabled = value; if (awoken) Scene.Refresh(this); } }
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { Scene.timers.Add(new Scene.Timer { at = Scene.time + time, owner = this, method = methodName }); }
		public void CancelInvoke(string methodName) { Scene.timers.RemoveAll(t => t.owner == this && t.method == methodName); }
		/// <summary>Runs at once up to the first yield; WaitForSeconds and null resume it later.</summary>
		public void StartCoroutine(IEnumerator routine) { Scene.Resume(new Scene.Timer { owner = this, routine = routine }); }
	}

	/// <summary>World values follow the parent chain; the scripts only turn about z.</summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 localEuler;
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }
		static Vector3 Turn(Vector3 v, float degrees)
		{
			double r = degrees * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
			return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
		}

		public Vector3 lossyScale { get { return _parent == null ? localScale : Mul(_parent.lossyScale, localScale); } }
		Vector3 worldEuler { get { return _parent == null ? localEuler : _parent.worldEuler + localEuler; } }
		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + Turn(Mul(_parent.lossyScale, localPosition), _parent.worldEuler.z); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return Quaternion.Euler(worldEuler); }
			set { localEuler = _parent == null ? value.euler : value.euler - _parent.worldEuler; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (_parent != null) _parent.children.Remove(this);
			_parent = newParent;
			if (newParent != null) newParent.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				localScale = newParent == null ? scale : Div(scale, newParent.lossyScale);
			}
			Scene.Refresh(gameObject);
		}

		public Vector3 InverseTransformPoint(Vector3 point) { return Div(Turn(point - position, -worldEuler.z), lossyScale); }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		internal override Component CloneTo(GameObject owner)
		{
			Transform t = (Transform)base.CloneTo(owner);
			t.children = new List<Transform>();
			t._parent = null;
			return t;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}
}
