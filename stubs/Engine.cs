// Stand-in for the Unity engine's player loop, which only the host (example, tests) drives: Engine.Frame runs
// one frame of the scene's scripts and Engine.Clear empties the scene. Also Time, Debug, WaitForSeconds, RPC.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> scene = new List<GameObject>();
		static List<(Behaviour, IEnumerator, float)> routines = new List<(Behaviour, IEnumerator, float)>();
		// Destroyed objects go at the end of the frame, as in Unity.
		internal static List<GameObject> doomed = new List<GameObject>();

		public static void Frame(float deltaTime) {
			Time.deltaTime = Time.smoothDeltaTime = deltaTime;
			Time.time += deltaTime;
			List<Behaviour> all = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList();
			foreach (Behaviour b in all.Where(Live))
				if (!b.started) {
					b.started = true;
					Send(b, "Start");
				}
			Each(all, "FixedUpdate");
			Physics.Triggers();
			Each(all, "Update");
			var due = routines;
			routines = new List<(Behaviour, IEnumerator, float)>();
			foreach (var (b, routine, at) in due)
				if (b.alive) {
					if (Time.time >= at)
						Step(b, routine);
					else
						routines.Add((b, routine, at));
				}
			foreach (Behaviour b in all.Where(Live))
				if (b.GetComponent<Animator>() is Animator a && a.enabled)
					Send(b, "OnAnimatorIK");
			Each(all, "LateUpdate");
			foreach (GameObject g in doomed.ToList())
				Leave(g, true);
			doomed.Clear();
		}

		public static void Clear() {
			foreach (GameObject g in scene.ToList())
				Leave(g, true);
			Resources.assets.Clear();
			routines.Clear();
			doomed.Clear();
			Time.time = 0;
		}

		static bool Live(Behaviour b) { return b.enabled && b.alive && b.gameObject.activeInHierarchy; }
		static void Each(List<Behaviour> all, string method) {
			foreach (Behaviour b in all)
				if (Live(b))
					Send(b, method);
		}

		// Calls a script's method by name, private ones too; what it throws goes to the log, as Unity's does.
		internal static object Send(Behaviour b, string method, params object[] args) {
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m == null ? null : Call(b, m, args);
		}
		internal static object Call(Behaviour b, MethodInfo m, object[] args) {
			try {
				return m.Invoke(b, args);
			}
			catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
				return null;
			}
		}
		internal static void SendAll(GameObject g, string method, params object[] args) {
			foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
				Send(b, method, args);
		}

		// A coroutine runs at once up to its first yield, then each frame or after a WaitForSeconds.
		internal static void Run(Behaviour b, IEnumerator routine) {
			if (routine != null)
				Step(b, routine);
		}
		static void Step(Behaviour b, IEnumerator routine) {
			try {
				if (!routine.MoveNext())
					return;
			}
			catch (Exception e) {
				Console.Error.WriteLine(e);
				return;
			}
			routines.Add((b, routine, routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0));
		}

		// Takes an object and its children out of the scene: destroyed, or kept as an asset.
		internal static void Leave(GameObject g, bool destroy) {
			foreach (GameObject x in g.Tree(true).ToList()) {
				if (destroy) {
					foreach (Behaviour b in x.components.OfType<Behaviour>())
						if (Live(b))
							Send(b, "OnDisable");
					x.destroyed = true;
				}
				scene.Remove(x);
			}
			g.transform.parent?.children.Remove(g.transform);
		}

		// Instantiate: copies a hierarchy, pointing the copies' fields at the copies.
		internal static GameObject Copy(GameObject original) {
			var map = new Dictionary<object, object>();
			foreach (GameObject g in original.Tree(true)) {
				GameObject c = new GameObject(g.name) { tag = g.tag, activeSelf = g.activeSelf };
				map[g] = c;
				c.components.Clear();
				foreach (Component k in g.components) {
					Component n = (Component)Object.Instantiate(k);
					map[k] = n;
					c.components.Add(n);
				}
				c.transform = (Transform)map[g.transform];
			}
			foreach (Component n in map.Values.OfType<Component>()) {
				for (Type t = n.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(n, Remap(f.GetValue(n), map));
				if (n is Behaviour b)
					b.started = false;
			}
			GameObject copy = (GameObject)map[original];
			copy.transform.up = null;
			copy.transform.localPosition = original.transform.position;
			copy.transform.localRotation = original.transform.rotation;
			return copy;
		}
		static object Remap(object v, Dictionary<object, object> map) {
			if (v == null)
				return null;
			if (map.TryGetValue(v, out object mapped))
				return mapped;
			if (v is Array a)
				v = a.Clone();
			else if (v is ICollection && v.GetType().IsGenericType)
				v = Activator.CreateInstance(v.GetType(), v);
			if (v is IList list)
				for (int i = 0; i < list.Count; i++)
					list[i] = Remap(list[i], map);
			return v;
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Debug {
		// The engine's log, not the screen.
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class RPCAttribute : Attribute { }

	public enum KeyCode { E, R, LeftShift }
}
