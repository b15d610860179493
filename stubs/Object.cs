// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): the scene is a list of objects in memory, and nothing is drawn.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		string objectname;
		public virtual string name { get { return objectname; } set { objectname = value; } }
		internal virtual bool alive { get { return true; } }

		// Unity's rule: a destroyed object equals null and tests false.
		public static bool operator ==(Object a, Object b) {
			bool anull = a is null || !a.alive, bnull = b is null || !b.alive;
			return anull || bnull ? anull && bnull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) {
			return original is GameObject g ? Engine.Copy(g) : (Object)original.MemberwiseClone();
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Object copy = Instantiate(original);
			if (copy is GameObject g) {
				g.transform.position = position;
				g.transform.rotation = rotation;
			}
			return copy;
		}
		public static T[] FindObjectsOfType<T>() {
			return Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
		/// <summary>
		/// Only GameObjects are queued here, so a component passed in stays, whereas Unity would
		/// remove it.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj is GameObject g)
				Engine.doomed.Add(g);
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool destroyed;
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf = true;
		internal override bool alive { get { return !destroyed; } }
		internal bool activeInHierarchy { get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.scene.Add(this);
		}
		public T AddComponent<T>() where T : Component, new() {
			// Awake is never sent in this stub, whereas Unity calls it before OnEnable.
			T c = new T { gameObject = this };
			components.Add(c);
			if (c is Behaviour b)
				Engine.Send(b, "OnEnable");
			return c;
		}
		// Unity's rule: a destroyed object can't be asked for its components.
		public T GetComponent<T>() {
			// Unity throws MissingReferenceException in this case, not InvalidOperationException.
			if (destroyed)
				throw new System.InvalidOperationException(name + " has been destroyed");
			return components.OfType<T>().FirstOrDefault();
		}
		public T[] GetComponentsInChildren<T>() { return Tree(false).SelectMany(g => g.components.OfType<T>()).ToArray(); }
		/// <summary>
		/// Only the flag changes here, whereas Unity also sends OnEnable or OnDisable to the
		/// object's scripts.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		// This object and its children, all of them or only the active ones.
		internal IEnumerable<GameObject> Tree(bool all) {
			return new[] { this }.Concat(transform.children.Where(t => all || t.gameObject.activeSelf).SelectMany(t => t.gameObject.Tree(all)));
		}
		/// <summary>
		/// Matches the whole name only, whereas Unity also accepts a path through parents.
		/// </summary>
		public static GameObject Find(string name) { return Engine.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		/// <summary>
		/// A tag that is not defined just gives null in this stub, whereas Unity throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return Engine.scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } }
		internal override bool alive { get { return gameObject.alive; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component {
		bool on = true;
		internal bool started;
		public bool enabled {
			get { return on; }
			set {
				if (on != value) {
					on = value;
					// These are sent even when the object is inactive, whereas Unity calls them
					// only on active objects.
					Engine.Send(this, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) { Engine.Run(this, routine); }
		public void StartCoroutine(string methodName) { Engine.Run(this, Engine.Send(this, methodName) as IEnumerator); }
	}

	// Poses are kept relative to the parent, so moving a parent carries its children.
	public class Transform : Component, IEnumerable {
		internal Transform up;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get { return up; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
				position = p;
				rotation = r;
			}
		}
		public Transform root { get { return up is null ? this : up.root; } }
		public Vector3 position {
			get { return up is null ? localPosition : up.position + up.rotation * localPosition; }
			set { localPosition = up is null ? value : Quaternion.Inverse(up.rotation) * (value - up.position); }
		}
		public Quaternion rotation {
			get { return up is null ? localRotation : up.rotation * localRotation; }
			set { localRotation = up is null ? value : Quaternion.Inverse(up.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }
		public void Translate(Vector3 v) { position += rotation * v; }
		public void Rotate(Vector3 axis, float angle) { rotation *= Quaternion.AngleAxis(angle, axis); }
		public void Rotate(float x, float y, float z) { rotation *= Quaternion.Euler(x, y, z); }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 target) { rotation = Quaternion.LookRotation(target - position); }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}
}
