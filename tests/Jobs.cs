/*
 * Each test starts from a freshly built demo scene, drives it with Demo.Play input scripts and
 * checks the player's controller and weapons, the camera, the prompt text and named objects. RPCs
 * called on a Remote clone's PhotonView run at once through the stub, acting as messages from
 * another player's client. Near allows 0.05 either way.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job, through the demo scene.
public class Jobs : Scene {
	/// <summary>
	/// Yaw 90 faces +x, so a camera forward x near 1 means the camera turned with the player.
	/// </summary>
	[Fact]
	public void TheCameraOrbitsWithTheMouseAndThePlayerTurnsWithIt() {
		Demo.Play("MouseX=1 x18");
		Near(90, player.transform.eulerAngles.y);
		Near(new Vector3(-1.5f, 1.7f, -0.7f), Camera.main.transform.position);
		Near(1, Camera.main.transform.forward.x);
	}

	[Fact]
	public void WalkingSetsTheAnimatorAndSprintingDoublesItAndStopsShooting() {
		// The clone's animator staying at 0 shows this client's input reaches only its own player.
		Animator anim = player.GetComponent<Animator>(), others = Remote().GetComponent<Animator>();
		Demo.Play("Vertical=0.5 Horizontal=-0.5 x2");
		Near(0.5f, anim.GetFloat("v"));
		Assert.Equal(0, others.GetFloat("v"));
		Near(-0.5f, anim.GetFloat("h"));
		// Sprinting reads a Vertical of 1 as 2, and 12 rounds after Fire1, the full pistol clip,
		// show no shot while sprinting.
		Demo.Play("LeftShift Vertical=1 x2");
		Near(2, anim.GetFloat("v"));
		Demo.Play("LeftShift Vertical=1 Fire1");
		Assert.Equal(12, Arms.chosenweap.curammo);
	}

	[Fact]
	public void EOpensAndClosesTheDoorInView() {
		Animator door = Of<Animator>("door");
		Demo.Play("x2");
		Assert.Equal("INTERACT", Prompt);
		Demo.Play("E");
		Assert.True(door.GetBool("openback"));
		Demo.Play("E");
		Assert.False(door.GetBool("openback"));
	}

	[Fact]
	public void EPicksUpTheItemInViewAndDropTakesItOut() {
		// The crate becomes the smg in slot 1; drop=1 removes it and drop=0 the pistol.
		Demo.Play("MouseX=1 x12");
		Assert.Equal("PICK UP", Prompt);
		Demo.Play("E");
		Assert.True(GameObject.Find("crate") == null);
		Assert.Equal(new[] { "pistol", "smg" }, Arms.weap.Select(w => w.name));
		Demo.Play("drop=1");
		Assert.Single(Arms.weap);
		// Dropping the last item leaves nothing in hand, and the engine logs no error.
		System.IO.TextWriter err = System.Console.Error;
		// Console.Error goes to a StringWriter so any exception text the engine writes can be
		// searched, and it is put back before the asserts.
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.Console.SetError(log);
		Demo.Play("drop=0");
		System.Console.SetError(err);
		Assert.Empty(Arms.weap);
		Assert.DoesNotContain("Exception", log.ToString());
	}

	[Fact]
	public void TheCarSeatsTheDriverDrivesWithEasingAndLetsHimOutAtItsSide() {
		GameObject car = GameObject.Find("car"), other = Remote();
		player.transform.position = new Vector3(-8.1f, 0.1f, 0.7f);
		Demo.Play("MouseX=-1 x18");
		Assert.Equal("DRIVE", Prompt);
		Demo.Play("E");
		Assert.True(Control.driving);
		Demo.Play("Vertical=1 Horizontal=0.5 x50");
		Assert.True(car.transform.position.x < -12);
		Near(295, car.transform.eulerAngles.y);
		// Speed is checked as a range after 50 frames of full throttle; the camera then sits on
		// the car's camerapos child.
		Assert.InRange(car.GetComponent<car_cont>().speed, 5, 7);
		Near(car.transform.Find("camerapos").position, Camera.main.transform.position);
		Demo.Play("E");
		Assert.False(Control.driving);
		Near(car.transform.Find("sitPoint").position, player.transform.position);
		// Another player's client sends his entry; his car is not driven by this client's input.
		other.GetComponent<PhotonView>().RPC("getinside", PhotonTargets.AllBuffered, car.GetComponent<PhotonView>().viewID);
		// Local throttle must leave a car driven from another client where it was parked.
		Vector3 parked = car.transform.position;
		Demo.Play("Vertical=1 x10");
		Assert.Same(other, car.GetComponent<car_cont>().driver);
		Near(parked, car.transform.position);
		other.GetComponent<PhotonView>().RPC("getoutofcar", PhotonTargets.AllBuffered);
		Near(car.transform.Find("sitPoint").position, other.transform.position);
	}

	[Fact]
	public void TheGliderFliesThePlayerAndLandsHim() {
		GameObject other = Remote();
		Demo.Play("MouseX=-1 x18");
		Assert.Equal("glide", Prompt);
		Demo.Play("E");
		Assert.True(Control.gliding);
		Demo.Play("x150");
		Assert.False(Control.gliding);
		Assert.InRange(player.transform.position.x, -8.5f, -7.5f);
		Near(0.1f, player.transform.position.y);
		// The landing spot is kept to show the glider stays put afterwards, and while the other
		// player flies it with this client's Horizontal input ignored.
		Vector3 landed = GameObject.Find("glider").transform.position;
		Demo.Play("x10");
		Near(landed, GameObject.Find("glider").transform.position);
		// Another player's client sends his boarding; this client leaves his flight to it.
		other.GetComponent<PhotonView>().RPC("getinglider", PhotonTargets.All, GameObject.Find("glider").GetComponent<PhotonView>().viewID);
		Demo.Play("Horizontal=1 x10");
		Assert.True(other.GetComponent<controller>().gliding);
		Near(landed, GameObject.Find("glider").transform.position);
	}

	[Fact]
	public void WithNoGroundBelowThePlayerFallsIntoARagdollAndTakesDamage() {
		// x -40 has no ground below; 90 health is 10 taken from the 100 the zombie test starts at.
		player.transform.position = new Vector3(-40, 0.1f, 0);
		Demo.Play("x50");
		Assert.True(Control.isragdoll && Control.falling);
		Assert.False(player.GetComponent<Animator>().enabled);
		Near(GameObject.Find("fallingcam").transform.position, Camera.main.transform.position);
		Near(90, player.GetComponent<stats>().health);
	}

	[Fact]
	public void TheShopButtonShowsOnlyWhileAShopIsInView() {
		GameObject button = Of<settingmng>("PlayerUI").shopbutton;
		Demo.Play("MouseX=1 x24");
		Assert.True(button.activeSelf);
		Demo.Play("MouseX=1 x6");
		Assert.False(button.activeSelf);
	}

	[Fact]
	public void TheInterstitialShowsAfterTenSecondsAndAVideoEarnsAKeptCoin() {
		// Starting 0.05 s short of ten seconds, the interstitial shows between the second and
		// fourth frame.
		Control.timer = 9.95f;
		Demo.Play("x2");
		Assert.False(Control.hasshown);
		Demo.Play("x2");
		Assert.True(Control.hasshown);
		Demo.Play("vid");
		// Two spaces come before coins in the text; the coin also lands in PlayerPrefs, which the
		// constructor cleared.
		Assert.Equal("1  coins", Of<Text>("coins").text);
		Assert.Equal(1, PlayerPrefs.GetInt("coins"));
	}

	[Fact]
	public void ThePistolFiresOncePerPressHitsWhatIsInViewAndReloads() {
		// One shot in 20 frames takes 12 to 11; the reload then takes a whole 12-round clip from
		// the 36 reserve, leaving 24.
		Demo.Play("Fire1 x20");
		Assert.Equal(11, Arms.chosenweap.curammo);
		Assert.NotNull(GameObject.Find("effecto"));
		Demo.Play("R");
		Assert.Equal(12, Arms.chosenweap.curammo);
		Assert.Equal(24, Arms.chosenweap.maxammo);
	}

	[Fact]
	public void TheChosenWeaponIsInTheHandAndItemsAreCounted() {
		Demo.Play("add=1");
		Demo.Play("choose=1");
		Assert.NotNull(GameObject.Find("smg"));
		Assert.Null(GameObject.Find("pistol"));
		Assert.True(player.GetComponent<Animator>().GetBool("smg"));
		// Two add=4 stack into one logs entry of quantity 2.
		Demo.Play("add=4");
		Demo.Play("add=4");
		Assert.Equal(1, Arms.woodlogs);
		Assert.Equal(2, Arms.weap.Single(w => w.name == "logs").quantity);
		// The chosen logs are used up: they go, and the pistol in slot 0 is chosen and fires.
		Demo.Play("choose=2");
		Arms.weap[2].quantity = 0;
		Demo.Play("Fire1");
		Assert.Equal("pistol 11", Arms.chosenweap.name + " " + Arms.chosenweap.curammo);
	}

	[Fact]
	public void ChoppingStopsThePlayerWhileTheTreeBarFills() {
		refer bar = Of<refer>("referrer");
		Demo.Play("chop x100");
		Assert.False(Control.enabled);
		Assert.True(bar.treegui.activeSelf);
		Near(0.67f, bar.treefill.GetComponent<Image>().fillAmount);
		Demo.Play("x60");
		Assert.True(Control.enabled);
		Assert.False(bar.treegui.activeSelf);
	}

	[Fact]
	public void ASpawnPointNearThePlayerSpawnsAZombieThenWaitsItsInterval() {
		// With interval 1 the second zombie comes between 47 and 57 frames into the test.
		Of<enabledisable>("spawnpoint").interval = 1;
		Demo.Play("x2");
		Assert.Single(Object.FindObjectsOfType<Enemy>());
		Demo.Play("x45");
		Assert.Single(Object.FindObjectsOfType<Enemy>());
		Demo.Play("x10");
		Assert.Equal(2, Object.FindObjectsOfType<Enemy>().Length);
	}

	[Fact]
	public void AZombieSensesChasesAndHitsThePlayerAndDiesOfShots() {
		Demo.Play("x5");
		aicontroller zombie = Object.FindObjectsOfType<aicontroller>().Single();
		// Alerted on another player who then leaves the game, it goes back to what it senses.
		GameObject other = Remote();
		zombie.alerted(other);
		Object.Destroy(other);
		// With the alerting player destroyed, the zone holds only the player and the house and
		// targets the player.
		headrange range = zombie.rangecontroller.GetComponent<headrange>();
		Assert.Equal(new[] { "player", "house" }, range.inrange.Select(g => g.name));
		Assert.Same(player, range.tg);
		stats health = player.GetComponent<stats>();
		// Time.time bounds the loop if no hit comes; 90 health is one 10-point hit.
		while (health.health == 100 && Time.time < 10)
			Demo.Play("");
		Near(90, health.health);
		Assert.InRange(Vector3.Distance(zombie.transform.position, player.transform.position), 1, 1.5f);
		Assert.True(Camera.main.GetComponent<cameraA>().height < 0.1f);
		// After 26 turning frames the first burst leaves the zombie at 20 health and alerted, and
		// two more bursts kill it.
		Demo.Play("MouseX=1 x26");
		Demo.Play("Fire1 x20");
		Assert.True(zombie.attensiononplayer);
		Assert.Equal(20, zombie.GetComponent<Enemy>().health);
		Assert.NotNull(GameObject.Find("blud"));
		Demo.Play("Fire1 x20");
		Demo.Play("Fire1 x20");
		Assert.Empty(Object.FindObjectsOfType<Enemy>());
	}

	[Fact]
	public void TheWaypointZombieWalksItsRouteFollowsAndAttacksAPlayerItSpotsAndGivesUpPastTwenty() {
		zomb_ai walker = Of<zomb_ai>("walker");
		Demo.Play("x50");
		Assert.Equal(1, walker.p);
		Demo.Play("x250");
		Assert.True(walker.sawtarget);
		Assert.Same(player, walker.curtarget);
		Demo.Play("x300");
		Animator anim = walker.GetComponent<Animator>();
		Assert.True(anim.GetBool("attack"));
		// The animator takes the trigger; the player steps away, and the walker follows and attacks again.
		anim.SetBool("attack", false);
		// With attack cleared and the player moved, a new attack shows the walker followed; at
		// (25, 0.1, 25) it gives up in one frame.
		player.transform.position = new Vector3(4, 0.1f, 4);
		Demo.Play("x250");
		Assert.True(anim.GetBool("attack"));
		player.transform.position = new Vector3(25, 0.1f, 25);
		Demo.Play("");
		Assert.False(walker.sawtarget);
		// Another player it spots leaves the game: it is dropped too.
		GameObject other = Remote();
		// Three units along the walker's forward the clone is spotted in one frame; destroying it
		// clears the target within two.
		other.transform.position = walker.transform.position + walker.transform.forward * 3;
		Demo.Play("");
		Assert.Same(other, walker.curtarget);
		Object.Destroy(other);
		Demo.Play("x2");
		Assert.False(walker.sawtarget);
	}
}
