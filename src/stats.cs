using UnityEngine;

public class stats : MonoBehaviour {

	public float health;
	public bool doit;
	public float falldamage;

	// Update is called once per frame
	void Update () {
		// makeragdoll sets doit in each frame without ground; each such frame costs falldamage per second.
		if (doit) {
			health -= falldamage * Time.deltaTime;
			doit = false;
		}
	}
}
