using UnityEngine;

public class FlightScript : MonoBehaviour {

	public bool gliderBroken;
	public GameObject camerapos;
	public GameObject objPlayer;
	public float speed = 2f;
	public float turnspeed = 30f;
	public float sinkspeed = 0.5f;
	public float landheight = 1f;

	// Update is called once per frame
	void Update () {
		// It only flies with this client's own player on board; another player's client flies his.
		if (!objPlayer || objPlayer.tag != "Player") {
			return;
		}
		transform.Translate (Vector3.forward * speed * Time.deltaTime);
		transform.Rotate (Vector3.up, CFInput.GetAxis ("Horizontal") * turnspeed * Time.deltaTime);
		transform.position -= Vector3.up * sinkspeed * Time.deltaTime;
		RaycastHit hit;
		// Ground within landheight below it lands it and lets the player off.
		if (Physics.Raycast (transform.position, -Vector3.up, out hit, landheight)) {
			objPlayer.GetComponent<PhotonView> ().RPC ("getoffglider", PhotonTargets.All);
			objPlayer = null;
		}
	}
}
