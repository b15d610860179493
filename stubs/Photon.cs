// Stand-in for the Photon networking client (PUN classic): there is no game server, so this client plays
// offline and alone, and every RPC's target is this client, called at once.
using System.Linq;
using System.Reflection;
using UnityEngine;

public enum PhotonTargets { All, AllBuffered }

public class PhotonView : MonoBehaviour {
	// The id that names this view on every client; a scene's views get theirs from the scene.
	public int viewID;
	public static PhotonView Find(int viewID) {
		return Object.FindObjectsOfType<PhotonView>().FirstOrDefault(v => v.viewID == viewID);
	}
	public void RPC(string methodName, PhotonTargets target, params object[] parameters) {
		foreach (MonoBehaviour b in gameObject.components.OfType<MonoBehaviour>().ToList()) {
			MethodInfo m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && m.IsDefined(typeof(RPCAttribute)))
				Engine.Call(b, m, parameters);
		}
	}
}

public static class PhotonNetwork {
	public static int countOfRooms { get { return 0; } }
	public static int countOfPlayers { get { return 1; } }
	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group) {
		return (GameObject)Object.Instantiate(Resources.Load(prefabName), position, rotation);
	}
}
