/*
 * Third-person camera for the local Player. On foot it orbits with mouse input around the player's
 * child named camp and turns the player to the camera yaw. While the controller reports driving,
 * gliding or falling, it jumps to that mode's mount point instead. height drops by 0.2 on each
 * zombie hit in aicontroller, and Update eases it back to its starting value.
 */
using UnityEngine;

public class cameraA : MonoBehaviour {
	//initial
	public GameObject target;
	public Vector3 offset;
	public GameObject aimpos;
	public bool fps;
	//rotation
	private float x=20.0f;
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;
	public float yMinLimit = -10f;
	public float yMaxLimit = 70f;
	private float y=0.0f;
	//zoom
	public float height;
	public float distance;
	//aim
	public GameObject looktarget;
	public GameObject aimtarget;
	public float sp;
	private float initialheight;
	public GameObject player;
	// Use this for initialization
	void Start () {
		// Rest value that Update eases height back to.
		initialheight = height;
		//rotation
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
		// get the player component for the camera
		player = GameObject.FindWithTag ("Player");
		target=player;

		// aimpos stays unset unless the player has a direct child named camp, and the on-foot
		// branch reads it every frame.
		foreach (Transform t in target.transform) {
			if(t.name=="camp")
			{
				aimpos=t.gameObject;
			}
		}
		
		 
	}

	// make the camera lerp
	void Update()
	{
		if (height != initialheight) {
			// Each frame closes a deltaTime*sp share of the gap; e.g. sp 2 at 60 fps closes about
			// 3.3% per frame.
			height=Mathf.Lerp(height,initialheight,Time.deltaTime*sp);		
		}
		GetComponent<TOD_Camera> ().sky = GameObject.FindWithTag ("thedome").GetComponent<TOD_Sky> ();
	}
	void LateUpdate () {
	



		if (!player.GetComponent<controller> ().driving && !player.GetComponent<controller> ().gliding && !player.GetComponent<controller> ().falling && !fps) {
			target=GameObject.FindWithTag ("Player");
		

				// 0.02 scales mouse input: with xSpeed 250, one unit of Mouse X adds 5 degrees of
				// yaw.
				x += CFInput.GetAxis ("Mouse X") * xSpeed *0.02f ;
				y -= CFInput.GetAxis ("Mouse Y") * ySpeed * 0.02f;
				
				Quaternion rotation = Quaternion.Euler (y, x, 0);
			
			
				
				transform.rotation = rotation;
				y = ClampAngle (y, yMinLimit, yMaxLimit);

				target.transform.rotation = Quaternion.Euler(0, x, 0);
			
				// The camera sits distance behind aimpos along the view and height above it; e.g.
				// distance 4, height 1 and level pitch put it 4 back and 1 up.
				Vector3 direction = rotation * Vector3.forward * distance + new Vector3 (0, -height, 0);
		
				transform.position = aimpos.transform.position - direction;
		}
		// The mount branches build a rotation from x and y, then overwrite position and rotation
		// with the mount's own.
		if (player.GetComponent<controller> ().driving) {
						Quaternion rotation = Quaternion.Euler (y, x, 0);
						transform.rotation = rotation;
		
						target=player.GetComponent<controller>().car.GetComponent<car_cont>().camerapos;
						transform.position = target.transform.position;
						transform.rotation = target.transform.rotation;
				}
		if (player.GetComponent<controller> ().gliding) {
			Quaternion rotation = Quaternion.Euler (y, x, 0);
			transform.rotation = rotation;
			
			target=player.GetComponent<controller>().glider.GetComponent<FlightScript>().camerapos;
			transform.position = target.transform.position;
			transform.rotation = target.transform.rotation;
		}
		// While falling, the camera stays at the player's fallingcam point and only turns to look
		// at the player.
		if (player.GetComponent<controller> ().falling) {
			target=player.GetComponent<controller>().fallingcam;
			transform.position=target.transform.position;
			transform.LookAt(player.transform);
		}
	}
	
	
	/// <summary>
	/// Wraps by one turn only when outside -360..360, then clamps; e.g. 400 becomes 40 before
	/// clamping.
	/// </summary>
	static float ClampAngle (float angle, float min, float max) {
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}
}
