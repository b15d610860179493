using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from the demo scene, with nothing saved, and plays input as the start does.
public abstract class Scene {
	protected GameObject player;

	protected Scene() {
		PlayerPrefs.DeleteAll();
		Demo.Build();
		player = GameObject.FindWithTag("Player");
	}

	// Another player's copy, as the room shows it on this client: his own input and raycasts are on his client.
	protected GameObject Remote() {
		GameObject other = (GameObject)Object.Instantiate(player, new Vector3(10, 0.1f, 10), Quaternion.identity);
		other.tag = "otherplayer";
		return other;
	}

	protected static T Of<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	protected static string Prompt { get { return Of<Text>("interactiontext").text; } }
	protected weapons Arms { get { return player.GetComponent<weapons>(); } }
	protected controller Control { get { return player.GetComponent<controller>(); } }
	protected static void Near(float expected, float actual) { Assert.InRange(actual, expected - 0.05f, expected + 0.05f); }
	protected static void Near(Vector3 expected, Vector3 actual) { Assert.InRange(Vector3.Distance(expected, actual), 0, 0.05f); }
}
