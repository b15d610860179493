/*
 * Holds an inventory of weapons and items, restores it from PlayerPrefs at start and saves it
 * back, and each frame aims, fires, reloads and sets animation for the chosen entry. Entries in
 * weap are the same objects as those in allweap, so ammo and quantity changes land on the
 * catalogue entry, and uid links a saved slot back to it. On the Player-tagged object, input sends
 * shoot and reload as Photon RPCs so that each client runs them.
 */
using UnityEngine;
using System.Collections.Generic;


public class weapons : MonoBehaviour {
	public weapon chosenweap;
	public int choosen;
	public GameObject hand;
	public Animator anim;
	
	/// <summary>
	/// Catalogue of every weapon; Start sets each uid to its index here, and save and addathing use
	/// that index as the item id.
	/// </summary>
	public List<weapon> allweap = new List<weapon>();
	public List<weapon> weap = new List <weapon>();

	private float nextFireTime;
	public bool canshoot;
	AudioClip shootaudio;
	AudioClip blankaudio;
	AudioClip reloadaudio;
	AudioClip whooshaudio;
	public int woodlogs;
	public int money;
	public int foodq;
	public int coins;


	// Use this for initialization
	void Start () {

		for (int i = 0; i< allweap.Count; i++) {
			allweap[i].uid = i;
		}
	
	
		anim = GetComponent<Animator>();
		canshoot = true;
		money = PlayerPrefs.GetInt("money");
		coins = PlayerPrefs.GetInt("coins");
		if (gameObject.tag == "Player") {
			// Slots are read from 1 to max minus 1, matching save, which writes max as weap.Count
			// and starts at 1; with max 3, slots 1 and 2 are read.
			for (int i = 1; i< PlayerPrefs.GetInt("max"); i++) {
				if (PlayerPrefs.HasKey("weaps" + i)) {
					weap.Add (allweap[PlayerPrefs.GetInt("weaps"+i)]);
					weap[i].maxammo = PlayerPrefs.GetInt("ammo" + i);
					weap[i].quantity = PlayerPrefs.GetInt("qtty"+i);
				}
			}
		
		}
	}
	

	void Update () {
		for (int i = weap.Count - 1; i >= 0; i--) {
			if (weap[i].quantity <= 0) {
				weap.RemoveAt(i);
				// As with a drop, selection resets to slot 0.
				choosen = 0;
			}
		}
	
		Debug.Log (" rooms are "+ PhotonNetwork.countOfRooms.ToString() + " playrs aare"+PhotonNetwork.countOfPlayers);

		// Log and food counts are rebuilt from scratch each frame, one per entry with a matching
		// name, not from quantity.
		woodlogs = 0;
	
		for (int i = 0; i< weap.Count; i++) {
			if (weap[i].name == "logs") {
				woodlogs++;
			}
		}

		foodq = 0;
		
		for (int i = 0; i< weap.Count; i++) {
			if (weap[i].name == "food") {
				foodq++;
			}
		}

		// With nothing held there is no weapon to work with.
		if (weap.Count == 0) {
			return;
		}
		chosenweap = weap[choosen];
		shootaudio = (AudioClip)Resources.Load(chosenweap.shootaudio);
		blankaudio = (AudioClip)Resources.Load ("blank");
		whooshaudio = (AudioClip)Resources.Load ("whoosh");
		reloadaudio = (AudioClip)Resources.Load ("reload");

		foreach(Transform child in hand.transform)
		{
			if (child.gameObject.name == chosenweap.name || child.gameObject.name == "shotpoint" || child.gameObject.name == "PC"){
				child.gameObject.SetActive(true);
			}
			else {
				child.gameObject.SetActive(false);
			}
		}

		// A reload is requested only with a clip that is not full and at least one full clip in
		// reserve; melee weapons never reload.
		if (chosenweap.curammo< chosenweap.clipsize && chosenweap.maxammo >= chosenweap.clipsize && CFInput.GetKeyDown(KeyCode.R) && chosenweap.weap != weapontype.melee && gameObject.tag == "Player") {
			GetComponent<PhotonView>().RPC ("reload", PhotonTargets.AllBuffered);
		}
		
		if (chosenweap.weap == weapontype.melee) {
			anim.SetBool ("handgun", false);
			anim.SetBool ("melee", true);
			anim.SetBool ("smg", false);
			anim.SetBool ("none", false);
		}
		
		if (chosenweap.weap == weapontype.pistol) {
			anim.SetBool ("handgun", true);
			anim.SetBool ("melee", false);
			anim.SetBool ("smg", false);
			anim.SetBool ("none", false);
		}
		
		if (chosenweap.weap == weapontype.smg) {
			anim.SetBool ("handgun", false);
			anim.SetBool ("melee", false);
			anim.SetBool ("smg", true);
			anim.SetBool ("none", false);
		}
		
		// The else pairs only with this check, so melee, pistol and smg get animator layer 1 at
		// full weight.
		if (chosenweap.weap == weapontype.okay || chosenweap.weap == weapontype.shotgun) {
			anim.SetBool ("none", true);
			anim.SetBool ("handgun", false);
			anim.SetBool ("melee", false);
			anim.SetBool ("smg", false);
		}

		else {
			anim.SetLayerWeight (1, 1f);
		}

		if (gameObject.tag == "Player") {
			if (chosenweap.weap == weapontype.pistol && chosenweap.weap != weapontype.shotgun) {
				if (CFInput.GetButtonDown ("Fire1")) {
					
					// If the schedule has fallen more than one firerate behind, it restarts just
					// before now so the loop fires one shot instead of catching up; e.g. firerate
					// 0.1, time 5.0, nextFireTime 2.0 resets to about 4.98, fires once and leaves
					// 5.08.
					if (Time.time - chosenweap.firerate > nextFireTime) {
						nextFireTime = Time.time - Time.deltaTime;
					}
					
					while (nextFireTime < Time.time) {
						GetComponent<PhotonView>().RPC ("shoot", PhotonTargets.All);
						nextFireTime += chosenweap.firerate;
					}
					
				}
			}
			
			else if (chosenweap.weap != weapontype.pistol && chosenweap.weap != weapontype.shotgun ){
				// Unlike the pistol's single press, other weapons fire while Fire1 is held;
				// shotgun matches neither branch, so it is never fired from here.
				if (CFInput.GetButton("Fire1")) {
					
					if (Time.time - chosenweap.firerate > nextFireTime) {
						nextFireTime = Time.time - Time.deltaTime;
					}
					
					while (nextFireTime < Time.time) {
						GetComponent<PhotonView>().RPC ("shoot", PhotonTargets.All);
						nextFireTime += chosenweap.firerate;
					}
					
				}
			}
			save ();
		}
	}

	[RPC]
	public void shoot () {
		
		if (chosenweap.weap == weapontype.okay) {
			anim.SetTrigger("shoot");
		}
		
		
		if (canshoot) {
			
			// Melee swings regardless of ammo; okay needs curammo above zero but never spends it.
			if (chosenweap.curammo>0 || chosenweap.weap == weapontype.melee) {


				if (chosenweap.weap != weapontype.melee && chosenweap.weap != weapontype.okay) {
					chosenweap.curammo--;
				}
				
				anim.SetTrigger("shoot");
				if (chosenweap.weap != weapontype.melee) {
					GetComponent<AudioSource>().PlayOneShot(shootaudio);
				}
				else {
					GetComponent<AudioSource>().PlayOneShot(whooshaudio);
				}
				
				RaycastHit hit;

				// Only the Player-tagged copy casts the ray, through the centre of the main
				// camera's view, out to the weapon's range.
				if (gameObject.tag == "Player") {
					if (Physics.Raycast(Camera.main.ViewportPointToRay(new Vector3(0.5F, 0.5F, 0)), out hit, chosenweap.range))
					{
						// Tags are read from the hit's root; an otherplayer hit passes this test
						// but gets neither damage nor an impact effect.
						if (hit.transform.root.gameObject.tag == "Enemy" || hit.transform.root.gameObject.tag == "otherplayer"){
						
							
							if (hit.transform.root.gameObject.tag == "Enemy") {
								
								// Damage goes out as an RPC to all clients, and the enemy is
								// pointed at this shooter and switched to attacking.
								hit.transform.root.GetComponent<PhotonView>().RPC ("getdmg", PhotonTargets.All, chosenweap.dmg);
								
								hit.transform.root.GetComponent<Enemy>().Player = gameObject;
								
								hit.transform.root.GetComponent<Enemy>().SwitchToAttack();
								
								GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("zhit"));
								
								Instantiate (Resources.Load("blud"), hit.point, Quaternion.identity);
								
							}
						}
					
						else {
							if (chosenweap.weap != weapontype.melee && chosenweap.weap != weapontype.okay) {
								PhotonNetwork.Instantiate("effecto", hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal), 0);
							}
						}
					}
				}
			}

			else {
				if (chosenweap.weap != weapontype.melee && chosenweap.weap != weapontype.okay) {
					GetComponent<AudioSource>().PlayOneShot(blankaudio);
				}
			}
		}
	}

	[RPC]
	public void reload (){
		// A whole clipsize is taken from reserve whatever was left in the clip; e.g. clip 12,
		// curammo 4, maxammo 30 gives curammo 12, maxammo 18.
		chosenweap.curammo = chosenweap.clipsize;
		chosenweap.maxammo-= chosenweap.clipsize;
		anim.SetTrigger("reload");
		GetComponent<AudioSource>().PlayOneShot(reloadaudio);
		if (gameObject.tag == "Player") {
			save ();
		}
	}

	public void cantshoot () {
		canshoot = false;
	}

	public void cannowshoot (){
		canshoot = true;
		GetComponent<AudioSource>().PlayOneShot(reloadaudio);
	}
	[RPC]
	public void addathing (int itemid){
		if (itemid < 0 || itemid >= allweap.Count) {
			return;
		}
		// A held item gains one quantity; a new one is added with whatever quantity its catalogue
		// entry already has.
		if (weap.Contains(allweap[itemid])) {

			for (int w = 0; w<weap.Count; w++) {
				if (weap[w] == allweap[itemid]) {
					weap[w].quantity += 1;
         }
      }
	}
		else {
			weap.Add(allweap[itemid]);
		}
		if (gameObject.tag == "Player") {
			save();
		}		
	}

	public void save () {
		PlayerPrefs.SetInt ("money", money);
		PlayerPrefs.SetInt ("max", weap.Count);
		for (int i = 1; i< weap.Count; i++) {
			PlayerPrefs.SetInt("weaps" + i, weap[i].uid);
			PlayerPrefs.SetInt("ammo" + i, weap[i].maxammo);
			PlayerPrefs.SetInt("qtty"+i, weap[i].quantity);
		}
	}



}
