// The start: does the engine's part. It builds the demo scene in code (scenes are engine assets), then plays
// typed input, one line a step, and prints what the player would see after each step.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Demo {
	/// <summary>
	/// Seconds per simulated frame. Play adds this much to Time.time each frame, so a line ending
	/// in x50 moves the clock by 50 × 0.02 = 1.00 second.
	/// </summary>
	public const float Step = 0.02f;

	static void Main() {
		// Number formatting and parsing that names no culture, including any in the scene's
		// scripts, then uses a point for decimals whatever the machine's culture is.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		// Build plays the scene's first frame itself, so by the time input is read every script
		// has already had its Start.
		Build();
		string line;
		// The loop ends when input ends and ReadLine gives null. Every line, even an empty one,
		// plays at least one frame and prints one status line.
		while ((line = Console.ReadLine()) != null)
			Console.WriteLine(Play(line));
	}

	/// <summary>
	/// The position is set before the parent. The stub's parent setter keeps the world pose, so x,
	/// y, z are world coordinates at the moment of the call.
	/// </summary>
	static GameObject Obj(string name, float x, float y, float z, GameObject parent = null, string tag = "Untagged") {
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, y, z);
		// A null parent tests false through Object's bool conversion, so the object stays at the
		// top level of the scene.
		if (parent)
			g.transform.parent = parent.transform;
		return g;
	}
	/// <summary>
	/// centery lifts the box's centre above the object's origin. For example, the ground's centre
	/// of -0.5 with a height of 1 puts its top face at y = 0, and a box with centre 1 and height 2
	/// stands on its origin.
	/// </summary>
	static T Box<T>(GameObject g, float centery, float x, float y, float z) where T : Collider, new() {
		T c = g.AddComponent<T>();
		c.center = new Vector3(0, centery, 0);
		c.size = new Vector3(x, y, z);
		return c;
	}
	// Children are built around the origin; this moves the whole object into the scene.
	static GameObject Place(GameObject g, float x, float y, float z, float yaw) {
		g.transform.position = new Vector3(x, y, z);
		g.transform.rotation = Quaternion.Euler(0, yaw, 0);
		return g;
	}
	/// <summary>
	/// Starts with a full clip: curammo equals clip, maxammo holds the reserve, and the weapon is
	/// held in a quantity of one.
	/// </summary>
	static weapon Weapon(string name, weapontype type, int clip, int reserve, float firerate, float range, float dmg) {
		return new weapon { name = name, weap = type, curammo = clip, clipsize = clip, maxammo = reserve, quantity = 1, firerate = firerate, range = range, dmg = dmg, shootaudio = name };
	}

	// The demo scene. The player stands at the origin facing +z (yaw 0); MouseX=1 turns him 5 degrees a frame.
	public static void Build() {
		// Empties the scene, the stored assets, the coroutines and the clock. PlayerPrefs are not
		// touched, so a saved coin count survives a rebuild.
		Engine.Clear();
		// A 60 by 60 slab with its top at y = 0, reaching from -30 to 30 on both x and z.
		Box<BoxCollider>(Obj("ground", 0, 0, 0), -0.5f, 60, 1, 60);
		Obj("thedome", 0, 50, 0, null, "thedome").AddComponent<TOD_Sky>();

		// The UI.
		GameObject treegui = Obj("treegui", 0, 0, 0);
		refer referrer = Obj("referrer", 0, 0, 0).AddComponent<refer>();
		referrer.treegui = treegui;
		// The fill needs an Image because Status prints its fillAmount while the tree bar is
		// shown.
		referrer.treefill = Obj("treefill", 0, 0, 0, treegui);
		referrer.treefill.AddComponent<Image>();
		// menustate loads the coin count from PlayerPrefs on Start and writes it back every frame.
		Obj("manager", 0, 0, 0).AddComponent<menustate>();
		GameObject ui = Obj("PlayerUI", 0, 0, 0);
		ui.AddComponent<settingmng>().shopbutton = Obj("shopbutton", 0, 0, 0, ui);
		// Status prints shop=yes only after some script activates this button.
		ui.GetComponent<settingmng>().shopbutton.SetActive(false);
		// Status reads this text by the name interactiontext. Its parent carries the pcanv tag.
		Obj("interactiontext", 0, 0, 0, Obj("pcanv", 0, 0, 0, null, "pcanv")).AddComponent<Text>();
		GameObject label = Obj("coins", 0, 0, 0);
		label.AddComponent<Text>();
		label.AddComponent<coin>();
		// Play calls vid on this component when it reads the vid token.
		Obj("adbutton", 0, 0, 0).AddComponent<ad_s>();

		// The player.
		GameObject player = Obj("player", 0, 0.1f, 0, null, "Player");
		player.AddComponent<Animator>();
		player.AddComponent<AudioSource>();
		player.AddComponent<PhotonView>();
		// The controller reaches from the player's origin up to 1.8, and that origin stands 0.1
		// above the ground.
		Box<CharacterController>(player, 0.9f, 0.6f, 1.8f, 0.6f);
		Obj("camp", 0.7f, 1.5f, 0, player);
		GameObject spine = Obj("spine", 0, 1.2f, 0, player);
		spine.AddComponent<Rigidbody>();
		controller control = player.AddComponent<controller>();
		control.downrange = 3;
		// The spine's box is the only ragdoll collider.
		control.ragDallColliders = new Collider[] { Box<BoxCollider>(spine, 0, 0.4f, 0.6f, 0.3f) };
		control.fallingcam = Obj("fallingcam", 0, 4, -4, player);
		weapons arms = player.AddComponent<weapons>();
		arms.hand = Obj("hand", 0.3f, 1.1f, 0.3f, player);
		// allweap lists every known weapon by index, and weap holds what the player carries. Here
		// weap starts with the pistol alone, at 12/36.
		arms.allweap = new List<weapon> {
			Weapon("pistol", weapontype.pistol, 12, 36, 0.3f, 50, 10), Weapon("smg", weapontype.smg, 30, 60, 0.1f, 50, 5),
			Weapon("knife", weapontype.melee, 0, 0, 0.5f, 2, 15), Weapon("shotgun", weapontype.shotgun, 6, 12, 1, 20, 30),
			Weapon("logs", weapontype.okay, 0, 0, 1, 0, 0), Weapon("food", weapontype.okay, 0, 0, 1, 0, 0) };
		arms.weap.Add(arms.allweap[0]);
		// There is one model per weapon under the hand, each named after its weapon.
		foreach (weapon w in arms.allweap)
			Obj(w.name, 0.3f, 1.1f, 0.3f, arms.hand);
		stats health = player.AddComponent<stats>();
		health.health = 100;
		// stats takes falldamage × deltaTime in each frame its doit flag is set, which here is 10
		// × 0.02 = 0.2 health per frame, or 10 per second.
		health.falldamage = 10;
		player.AddComponent<chopping>().treecuttime = 3;
		player.AddComponent<lookAt>();
		player.AddComponent<AGRO>().agro = 10;

		GameObject cam = Obj("camera", 0, 0, 0, null, "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<TOD_Camera>();
		cameraA orbit = cam.AddComponent<cameraA>();
		orbit.height = 0.2f;
		orbit.distance = 1.5f;
		orbit.sp = 5;
		// Both targets are children of the camera and move with it. Since the camera is at the
		// origin when they are made, they sit 10 and 5 along its forward.
		orbit.looktarget = Obj("looktarget", 0, 0, 10, cam);
		orbit.aimtarget = Obj("aimtarget", 0, 0, 5, cam);

		// Around the player, each where the camera's centre ray meets it: the door at yaw 0, the crate
		// with the smg at 60, the shop at 120, the glider at 270.
		GameObject door = Obj("door", 0, 0, 0);
		door.AddComponent<Animator>();
		// The collider and the door's scripts are on doorBack, under a hinge. The Animator whose
		// openback flag Status prints is on the door itself.
		GameObject doorback = Obj("doorBack", 0, 0, 0, Obj("hinge", 0, 0, 0, door), "doorBack");
		Box<BoxCollider>(doorback, 1, 1, 2, 0.2f);
		doorback.AddComponent<thedor>();
		doorback.AddComponent<AudioSource>();
		doorback.AddComponent<PhotonView>();
		// The door is placed after its children are built, so the hinge and doorBack move with it:
		// the door's box ends up at z = 2.5 with its centre 1 up.
		Place(door, 0.7f, 0, 2.5f, 0);
		GameObject crate = Place(Obj("crate", 0, 0, 0, null, "droppedweapon"), 2.52f, 0, 0.64f, 60);
		Box<BoxCollider>(crate, 1, 0.6f, 2, 0.6f);
		// itemid 1 indexes allweap, so this crate stands for the smg.
		crate.AddComponent<itemdrop>().itemid = 1;
		crate.AddComponent<PhotonView>();
		Box<BoxCollider>(Place(Obj("shop", 0, 0, 0, null, "shopobj"), 1.82f, 0, -1.86f, 120), 1, 0.8f, 2, 0.8f);
		GameObject glider = Obj("glider", 0, 0, 0, null, "glider");
		Box<BoxCollider>(glider, 0, 0.8f, 1.6f, 0.8f);
		Obj("seat", 0, -0.9f, 0, glider);
		// The glider and the car are given the fixed view IDs 2 and 1.
		glider.AddComponent<PhotonView>().viewID = 2;
		glider.AddComponent<FlightScript>().camerapos = Obj("camerapos", 0, 1, -3, glider);
		// Yaw 270 turns the glider's forward from +z to -x, which is the direction it flies.
		Place(glider, -2.5f, 2.4f, 0.7f, 270);

		// The car stands where the glider lands, ahead of the player; it faces -x, toward the ground's edge at x = -30.
		GameObject car = Obj("car", 0, 0, 0, null, "carDoor");
		Box<BoxCollider>(car, 0.9f, 4, 1.8f, 2);
		car.AddComponent<AudioSource>();
		car.AddComponent<PhotonView>().viewID = 1;
		Obj("seat", 0, 0.1f, 0, car);
		Obj("sitPoint", -2, 0.1f, 0, car);
		car_cont drive = car.AddComponent<car_cont>();
		drive.camerapos = Obj("camerapos", 0, 3, -6, car);
		drive.rspeed = 1;
		drive.acceleration = drive.acc_up = drive.acc_down = 1;
		drive.retardation = 2;
		// Placed last, the car turns its children with it. sitPoint's local x of -2 lands at world
		// (-11.5, 0.1, -1.3), beside the car.
		Place(car, -11.5f, 0, 0.7f, 270);

		// The house and the zombie spawn point to the south (yaw 160, 8 away); the waypoint zombie to the south-west.
		GameObject house = Obj("house", 6, 0, -12, null, "house");
		Box<BoxCollider>(house, 1.5f, 4, 3, 4);
		house.AddComponent<AGRO>().agro = 5;
		GameObject spawner = Obj("spawner", 0, 0, 0);
		spawner.AddComponent<ai_spawner>().detectrange = 9;
		enabledisable point = Obj("spawnpoint", 2.74f, 0.1f, -7.52f, spawner).AddComponent<enabledisable>();
		point.canspawn = true;
		point.interval = 60;

		GameObject zombie = Obj("zombie", 0, 0, 0, null, "Enemy");
		zombie.AddComponent<Animator>();
		zombie.AddComponent<AudioSource>();
		zombie.AddComponent<PhotonView>();
		Box<CharacterController>(zombie, 1, 0.6f, 2, 0.6f);
		zombie.AddComponent<Enemy>().health = 30;
		aicontroller ai = zombie.AddComponent<aicontroller>();
		ai.dmg = 10;
		ai.attackrange = 1.5f;
		ai.rotSpeed = 1;
		ai.rangecontroller = Obj("headrange", 0, 1.6f, 0, zombie);
		// The head's trigger box reaches 10 either way on x and z and spans 4 in height.
		Box<BoxCollider>(ai.rangecontroller, 0, 20, 4, 20).isTrigger = true;
		ai.rangecontroller.AddComponent<headrange>().lastseen = Obj("lastseen", 0, 0, 0);
		// Resources.Add takes the zombie and its children out of the scene. The zombie then runs
		// no frames and is not listed by FindObjectsOfType, so the zombies in Status are only
		// copies made from this prefab.
		Resources.Add("zombie", zombie);
		Resources.Add("effecto", new GameObject("effecto"));
		Resources.Add("blud", new GameObject("blud"));

		GameObject walker = Obj("walker", -11.3f, 0.1f, -11.3f);
		walker.AddComponent<Animator>();
		Box<BoxCollider>(walker, 1, 0.6f, 2, 0.6f);
		// The NavMeshAgent stub moves 1.5 × 0.02 = 0.03 a frame toward its destination, on x and z
		// only.
		walker.AddComponent<NavMeshAgent>().speed = 1.5f;
		zomb_ai walk = walker.AddComponent<zomb_ai>();
		walk.speed = 1;
		walk.attackrange = 1.5f;
		walk.head = Obj("head", -11.3f, 1.7f, -11.3f, walker);
		// The walker and both waypoints lie on the line x = z, so walking straight between them
		// stays on that diagonal.
		walk.waypoints = new[] { Obj("waypoint1", -14.1f, 0.1f, -14.1f), Obj("waypoint2", -3.5f, 0.1f, -3.5f) };
		// The scene starts, as the engine starts it, before any input.
		Play("");
	}

	// One line of input: keys and buttons pressed in its first frame and held, axes held, clicks made
	// before it, for one frame or xN frames.
	public static string Play(string line) {
		// Held names and axes last for a single line, so a key that the next line does not repeat
		// is released.
		CFInput.held.Clear();
		CFInput.axes.Clear();
		int frames = 1;
		GameObject player = GameObject.FindWithTag("Player");
		// For example, "MouseX=1 Jump x10" holds the axis Mouse X at 1 and holds Jump for 10
		// frames, with Jump pressed only in the first of them.
		foreach (string token in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
			string[] pair = token.Split('=');
			int n = 0;
			// A value that does not parse makes the whole token, such as MouseX=abc, count as a
			// held name.
			if (pair.Length == 2 && float.TryParse(pair[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value)) {
				// Counts and indexes are truncated, so choose=1.9 gives 1.
				n = (int)value;
				if (pair[0] == "drop" || pair[0] == "add")
					player.GetComponent<PhotonView>().RPC(pair[0] == "drop" ? "drop" : "addathing", PhotonTargets.All, n);
				else if (pair[0] == "choose")
					player.GetComponent<weapons>().choosen = n;
				else
					CFInput.axes[pair[0].Replace("Mouse", "Mouse ")] = value;
			}
			else if (token.StartsWith("x") && int.TryParse(token.Substring(1), out n))
				frames = n;
			else if (token == "vid")
				GameObject.Find("adbutton").GetComponent<ad_s>().vid();
			else if (token == "chop")
				player.GetComponent<chopping>().StartCoroutine(player.GetComponent<chopping>().choppin());
			else
				CFInput.held.Add(token);
		}
		// Everything held counts as pressed, and clearing pressed after each frame makes a press
		// show in the first frame only.
		CFInput.pressed = new HashSet<string>(CFInput.held);
		for (int i = 0; i < frames; i++) {
			Engine.Frame(Step);
			CFInput.pressed.Clear();
		}
		return Status();
	}

	/// <summary>
	/// Uses two decimals and a point, so the output is the same on every machine.
	/// </summary>
	static string V(Vector3 v) { return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", v.x, v.y, v.z); }
	static string YesNo(bool b) { return b ? "yes" : "no"; }

	/// <summary>
	/// Finds its objects by name or tag among active objects only. An object renamed or deactivated
	/// in Build therefore leaves Find with null, and the GetComponent call on it fails.
	/// </summary>
	public static string Status() {
		GameObject player = GameObject.FindWithTag("Player");
		controller control = player.GetComponent<controller>();
		weapons arms = player.GetComponent<weapons>();
		weapon w = arms.chosenweap;
		refer tree = GameObject.Find("referrer").GetComponent<refer>();
		// Destroyed zombies drop out of the zombies list at the end of the frame they die in.
		// interstitial prints the controller's hasshown flag.
		return string.Format(CultureInfo.InvariantCulture,
			"t={0:0.00} pos={1} yaw={2:0} cam={3} prompt='{4}' shop={5} health={6:0.0} coins='{7}' weapon={8} inv=[{9}] driving={10} gliding={11} falling={12} ragdoll={13} door={14} car={15} glider={16} tree={17} interstitial={18} zombies=[{19}] walker={20}",
			Time.time, V(player.transform.position), player.transform.eulerAngles.y, V(Camera.main.transform.position),
			GameObject.Find("interactiontext").GetComponent<Text>().text, YesNo(GameObject.Find("PlayerUI").GetComponent<settingmng>().shopbutton.activeSelf),
			player.GetComponent<stats>().health, GameObject.Find("coins").GetComponent<Text>().text,
			w == null ? "none" : w.name + " " + w.curammo + "/" + w.maxammo, string.Join(", ", arms.weap.Select(i => i.name + " x" + i.quantity)),
			YesNo(control.driving), YesNo(control.gliding), YesNo(control.falling), YesNo(control.isragdoll),
			GameObject.Find("door").GetComponent<Animator>().GetBool("openback") ? "open" : "closed",
			V(GameObject.Find("car").transform.position), V(GameObject.Find("glider").transform.position),
			tree.treegui.activeSelf ? string.Format(CultureInfo.InvariantCulture, "shown {0:0.00}", tree.treefill.GetComponent<Image>().fillAmount) : "hidden",
			YesNo(control.hasshown), string.Join(", ", GameObject.FindObjectsOfType<Enemy>().Select(e => V(e.transform.position) + " hp " + e.health)),
			V(GameObject.Find("walker").transform.position));
	}
}
