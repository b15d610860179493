/*
 * Player controller for both the local Player and remote copies. Only the object tagged Player
 * reads input, raycasts and shows prompts. State changes go out as Photon RPCs so every copy runs
 * them. From the screen-centre ray the player can use doors, pickups, cars, the shop and gliders.
 * Entering a car or glider parents the player to its seat and gives the mount to car_cont or
 * FlightScript. Losing ground on foot sends makeragdoll, which hands the body to physics and arms
 * fall damage.
 */
using UnityEngine;
using ChartboostSDK;

public class controller : MonoBehaviour {
	
	private Animator anim;
	
	public Collider[] ragDallColliders;
	public Component[] rigidBodies;

public int kol;
	
	// Use this for initialization
	public GameObject lookattarget;
	public GameObject handarget;
	public GameObject ftarget;
	public bool shouldcheck;
	public GameObject fhandtarget;
	public float grav;
	public GameObject car;
	public GameObject glider;
	float sprint;
	public bool gliding;
	public bool driving;
	public bool falling;
	public float downrange;
	public GameObject fallingcam;
	public bool isragdoll;
	public float timer;
	public bool hasshown;
	void Start () {
		// The interstitial cached here is shown once by Update, after about 10 seconds of play.
		Chartboost.cacheInterstitial(CBLocation.Default);
		anim = GetComponent<Animator> ();//put this in start
		// Ragdoll bodies start kinematic, with their colliders off, so the animator drives the
		// body until makeragdoll switches both.
		rigidBodies = GetComponentsInChildren<Rigidbody>();//rb list
		foreach (Rigidbody rb in rigidBodies) {
			rb.isKinematic=true;//turn it off

		}
		foreach (Collider col in ragDallColliders) {
			col.enabled=false;//all the colliders are off

		}
		
	
	}
	
	// Update is called once per frame
	void Update () {
		//only for the players
		if (gameObject.tag == "Player") {
			
			if (!hasshown) {
				timer+=Time.deltaTime;
				// timer counts only until the first ad; hasshown then stops both the count and any
				// further ads.
				if(timer >10){
					Chartboost.showInterstitial (CBLocation.Default);
					timer=0;
					hasshown=true;
					
				}
				
			}

			if (driving) {
				// The exit is buffered so that players who join later also see the car emptied.
				if(CFInput.GetKeyDown(KeyCode.E))
					GetComponent<PhotonView>().RPC("getoutofcar",PhotonTargets.AllBuffered);
			}
				
			
			RaycastHit hit;
			// If there is no ground within downrange straight below while not seated, makeragdoll
			// is sent again on every such frame.
			if (!Physics.Raycast (transform.position, -Vector3.up, out hit, downrange)&&!driving&&!gliding) {
					
					//ragdoll mechanics
					GetComponent<PhotonView>().RPC("makeragdoll",PhotonTargets.All);
					
				}
		
				
			
			if(!driving&&!gliding){//stop making more when seating
				lookattarget=Camera.main.GetComponent<cameraA>().looktarget;
				handarget=Camera.main.GetComponent<cameraA>().aimtarget;
				// The ray runs from the screen centre for 5 units, and every tag check below uses
				// the same hit; a miss only hides the shop button.
				if(Physics.Raycast(Camera.main.ViewportPointToRay(new Vector3(0.5f,0.5f,0)),out hit, 5f))
				{
			
					if(hit.collider.tag=="doorBack")
					{//show text for interact
						showinteractiontext("INTERACT");
						if(CFInput.GetKeyDown(KeyCode.E))
						{
							hit.transform.GetComponent<PhotonView>().RPC("open",PhotonTargets.All);
						}
					}
					if(hit.collider.tag == "droppedweapon")
					{
					
						showinteractiontext("PICK UP");
						if(CFInput.GetKeyDown(KeyCode.E))

						{
							// The item is added on every copy of this player, buffered for late
							// joiners, and the dropped object handles its own pickup.
							GetComponent<PhotonView>().RPC("gettheitem",PhotonTargets.AllBuffered,hit.transform.GetComponent<itemdrop>().itemid);
							hit.transform.GetComponent<PhotonView>().RPC("pickup",PhotonTargets.All);
							GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("pickup"));

						}
					}
					//check if it is a car door
					if(hit.transform.gameObject.tag =="carDoor"){
						showinteractiontext("DRIVE");
						// getinside finds the car by its view id on every client; buffered like the exit,
						// so late joiners replay both.
						car=hit.transform.gameObject;
						if(CFInput.GetKeyDown(KeyCode.E))
						{
							//get in inside the car
							GetComponent<PhotonView>().RPC("getinside",PhotonTargets.AllBuffered,car.GetComponent<PhotonView>().viewID);
						}
					}
					if(hit.transform.gameObject.tag=="shopobj"){
						GameObject.Find ("PlayerUI").GetComponent<settingmng> ().shopbutton.SetActive (true);
					}
					if(hit.transform.gameObject.tag=="glider" && ! hit.transform.gameObject.GetComponent<FlightScript>().gliderBroken ){
						showinteractiontext("glide");
						// getinglider finds the glider by its view id on every client.
						glider=hit.transform.gameObject;
						if(CFInput.GetKeyDown(KeyCode.E))
						{
							//get on the glider
							GetComponent<PhotonView>().RPC("getinglider",PhotonTargets.All,glider.GetComponent<PhotonView>().viewID);
						}
					}
					
					// Untagged clears the prompt and the shop button; tags not listed here leave
					// the last prompt on screen.
					if(hit.collider.tag == "Untagged")
					{
						showinteractiontext(" ");
						GameObject.Find ("PlayerUI").GetComponent<settingmng> ().shopbutton.SetActive(false);
					}
				}
					else
						GameObject.Find ("PlayerUI").GetComponent<settingmng> ().shopbutton.SetActive(false);
				
				// Sprinting needs Shift plus forward input above 0.8; it doubles the animator
				// speed values and blocks shooting.
				if (CFInput.GetKey (KeyCode.LeftShift)&&CFInput.GetAxis("Vertical")>0.8f) {
					sprint=2.0f;
					GetComponent<weapons>().canshoot=false;
					anim.SetBool("wdown",true);

				}
				else
				{
					sprint=1.0f;
					GetComponent<weapons>().canshoot=true;
					anim.SetBool("wdown",false);
				}
				
				
				
				
			}//end of not seated if
			}//end of player if
		
	}//end of update function
	void LateUpdate()
	{
		
	}
	void FixedUpdate(){
		if (!driving && gameObject.tag == "Player") {	
			
			// Only this client's own player moves by its input, through animator parameters;
			// sprinting at full forward gives v = 2.
			anim.SetFloat("v",CFInput.GetAxis("Vertical")*sprint);
			anim.SetFloat ("h", CFInput.GetAxis ("Horizontal")*sprint);
		}
		}
	void OnAnimatorIK()
	{	
	}
	public void showinteractiontext(string t)
	{
		// Finds the canvas tagged pcanv on each call and writes to every direct child named
		// interactiontext.
		GameObject canvas = GameObject.FindWithTag ("pcanv");
		foreach (Transform child in canvas.transform) {
						if (child.name == "interactiontext") {
								child.GetComponent<UnityEngine.UI.Text> ().text = t;
						}
				}
	}
	[RPC]
	//transfers item from static object to player's item list
	public void gettheitem(int itemid)
	{
		// Out-of-range ids are ignored. A weapon already held gains one quantity on each matching
		// entry; otherwise the allweap entry is appended.
		if (!indexinrange (GetComponent<weapons>().allweap, itemid))
			return;
		
		if(GetComponent<weapons>().weap.Contains (GetComponent<weapons>().allweap[itemid])){
			for(int i=0;i<GetComponent<weapons>().weap.Count;i++){
				if(GetComponent<weapons>().weap[i]==GetComponent<weapons>().allweap[itemid])
				{
					GetComponent<weapons>().weap[i].quantity+=1;
				}
				
			}




		}
		else
		GetComponent<weapons>().weap.Add(GetComponent<weapons>().allweap[itemid]);
		
	

		

		

	}
	[RPC]
	//drops an item
	public void drop(int slot)
	{
	if (!indexinrange (GetComponent<weapons>().weap, slot))
		return;
	// A slot with quantity 1 is removed and later slots shift down; a higher count drops by one.
	// The selection then resets to slot 0 in both cases.
	if(GetComponent<weapons>().weap[slot].quantity==1){
		GetComponent<weapons>().weap.RemoveAt(slot);
		
		}
		else
		{
			GetComponent<weapons>().weap[slot].quantity--;
		}
		GetComponent<weapons>().choosen=0;
	}
	private static bool indexinrange(System.Collections.ICollection list, int index)
	{
		// Accepts only 0..Count-1 of a non-null list; e.g. Count 3 allows 0, 1 and 2.
		return list != null && index >= 0 && index < list.Count;
	}
	
	[RPC]
	public void synctg(Vector3 pos)
	{
		
		
	

	}



	[RPC]
	private void getinside(int carid)
	{
		// The car is found by its view id, so each client acts on its own copy.
		car = PhotonView.Find(carid).gameObject;
		GetComponent<weapons>().canshoot=false;
		anim.applyRootMotion=false;
		driving = true;
		// The car needs a child named seat; parenting to it makes the player ride along as
		// car_cont moves the car.
		Transform seatpos = car.transform.Find ("seat");
		transform.parent=seatpos.transform;
		transform.position = seatpos.transform.position;
		transform.rotation = seatpos.transform.rotation;
		GetComponent<lookAt> ().enabled = false;
		// Setting driver turns on the car's audio and, for the local player, its steering.
		car.GetComponent<car_cont> ().driver = this.gameObject;
		GetComponent<CharacterController> ().enabled = false;
		car.GetComponent<AudioSource> ().PlayOneShot (car.GetComponent<car_cont> ().enginestart);

	}
	[RPC]
	private void getoutofcar()
	{
		GetComponent<weapons>().canshoot=true;
		anim.applyRootMotion = true;
		driving = false;
		// The player is set down at the car's sitPoint child, not at the seat.
		Transform sitpos = car.transform.Find ("sitPoint");
		transform.parent = null;
		transform.position = sitpos.transform.position;
		transform.rotation = sitpos.transform.rotation;
		GetComponent<lookAt> ().enabled = true;
		car.GetComponent<car_cont> ().driver = null;
		GetComponent<CharacterController> ().enabled = true;
		car.GetComponent<AudioSource> ().PlayOneShot (car.GetComponent<car_cont> ().enginestop);

	}

	[RPC]
	private void getinglider(int gliderid)
	{
		glider = PhotonView.Find(gliderid).gameObject;
		anim.SetBool ("glider", true);
		anim.applyRootMotion=false;
		GetComponent<weapons>().canshoot=false;
		gliding = true;
		Transform gliderpos = glider.transform.Find ("seat");
		transform.parent=gliderpos.transform;
		transform.position = gliderpos.transform.position;
		transform.rotation = gliderpos.transform.rotation;
		GetComponent<lookAt> ().enabled = false;
		// objPlayer gives the rider to FlightScript.
		glider.GetComponent<FlightScript> ().objPlayer = this.gameObject;
		GetComponent<CharacterController> ().enabled = false;
		
	}
	[RPC]
	public void getoffglider()
	{
		GetComponent<weapons>().canshoot=true;
		anim.applyRootMotion = true;
		anim.SetBool ("glider", false);
		gliding = false;
		
		// Only unparents and restores control, so the player stays wherever the seat last was.
		transform.parent = null;
		GetComponent<lookAt> ().enabled = true;
	
		GetComponent<CharacterController> ().enabled = true;
		
	}
	[RPC]
	public void makeragdoll()
	{
		
					// isragdoll makes the switch happen once; later calls only set stats.doit
					// again.
					if(!isragdoll)
			{
						//make sure he can't shoot and animal behavior can't be felt anymore
		
						anim.enabled = false;
						// falling sends cameraA to fallingcam.
						falling=true;
						GetComponent<lookAt>().enabled=false;
						GetComponent<CharacterController>().enabled=false;
						GetComponent<weapons>().enabled=false;
						//make sure all the colliders and rigid bodies are on
						foreach(Rigidbody rb in rigidBodies)
						{
							rb.isKinematic=false;
						}
						foreach (Collider col in ragDallColliders)
						{
							col.enabled=true;
						}
		
						isragdoll=true;
			}
		//let him suffer fall damage
		GetComponent<stats> ().doit = true;
	
		}
}
