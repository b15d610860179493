// Stand-in for the Unity engine's built-in components and stores: Animator (keeps parameters, plays nothing),
// AudioSource and AudioClip (silent), Camera, NavMeshAgent (walks straight on the ground), Resources and PlayerPrefs (in memory).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Animator : Behaviour {
		Dictionary<string, object> values = new Dictionary<string, object>();
		public bool applyRootMotion;
		public void SetBool(string name, bool value) { values[name] = value; }
		public bool GetBool(string name) { return values.TryGetValue(name, out object v) && (bool)v; }
		public void SetTrigger(string name) { values[name] = true; }
		public void SetFloat(string name, float value) { values[name] = value; }
		public float GetFloat(string name) { return values.TryGetValue(name, out object v) ? (float)v : 0; }
		public void SetLayerWeight(int layer, float weight) { values["layer" + layer] = weight; }
		public void SetLookAtWeight(float weight) { values["lookAtWeight"] = weight; }
		public void SetLookAtPosition(Vector3 position) { values["lookAt"] = position; }
		public void SetIKPositionWeight(AvatarIKGoal goal, float weight) { values[goal + "Weight"] = weight; }
		public void SetIKPosition(AvatarIKGoal goal, Vector3 position) { values[goal.ToString()] = position; }
	}
	public enum AvatarIKGoal { RightHand }

	public class AudioClip : Object { }
	public class AudioSource : Behaviour {
		public float volume = 1;
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Camera : Behaviour {
		public static Camera main {
			get { return Engine.scene.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
		// Only the screen's centre is asked for: the ray along the camera's forward.
		public Ray ViewportPointToRay(Vector3 point) { return new Ray(transform.position, transform.forward); }
	}

	public class NavMeshAgent : Behaviour {
		public float speed;
		Vector3 destination;
		bool going;
		public void SetDestination(Vector3 target) {
			destination = target;
			going = true;
		}
		void Update() {
			// It walks on the ground: the destination's height is not followed.
			Vector3 way = destination - transform.position;
			way.y = 0;
			float step = speed * Time.deltaTime;
			if (going)
				transform.position += way.magnitude <= step ? way : way.normalized * step;
		}
	}

	public static class Resources {
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path) { return assets.TryGetValue(path, out Object asset) ? asset : null; }
		// Stand-in only: the host provides an asset; a GameObject leaves the scene to become a prefab.
		public static void Add(string path, Object asset) {
			if (asset is GameObject g)
				Engine.Leave(g, false);
			assets[path] = asset;
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) { return ints.TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static bool HasKey(string key) { return ints.ContainsKey(key); }
		public static void DeleteAll() { ints.Clear(); }
	}
}
