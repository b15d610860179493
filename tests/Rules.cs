/*
 * Each test checks one rule the jobs rest on, some with objects built in code far from the demo's
 * things. Zone and Thing place 4-unit trigger boxes and 1-unit tagged boxes at z 100, so a thing
 * at a zone's x lies inside it, and zones at x 100 and 200 share nothing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class Rules : Scene {
	// A sensing zone far from the demo's things, and tagged things with an agro to enter it.
	static headrange Zone(float x) {
		GameObject zone = new GameObject("zone");
		zone.transform.position = new Vector3(x, 0, 100);
		zone.AddComponent<PhotonView>();
		BoxCollider box = zone.AddComponent<BoxCollider>();
		box.size = new Vector3(4, 4, 4);
		box.isTrigger = true;
		headrange range = zone.AddComponent<headrange>();
		range.lastseen = new GameObject("lastseen");
		return range;
	}
	static GameObject Thing(float x, int agro) {
		GameObject thing = new GameObject("thing") { tag = "house" };
		thing.transform.position = new Vector3(x, 0, 100);
		thing.AddComponent<BoxCollider>().size = new Vector3(1, 1, 1);
		thing.AddComponent<AGRO>().agro = agro;
		return thing;
	}

	[Fact]
	public void TheHeadRangePicksTheHighestAgroAndPassesOverDestroyedOnesToTheLastSeenMarkerOrNothing() {
		headrange range = Zone(100), unseen = Zone(200);
		GameObject high = Thing(100, 7), low = Thing(100, 5), tie = Thing(100, 7), gone = Thing(200, 3);
		Demo.Play("");
		Assert.Same(high, range.tg);
		// At z 50 high is out of its zone, and the lastseen marker is left where it went.
		high.transform.position = new Vector3(0, 0, 50);
		Demo.Play("");
		Assert.Equal(new Vector3(0, 0, 50), range.lastseen.transform.position);
		Assert.Same(tie, range.tg);
		Object.Destroy(tie);
		Demo.Play("");
		Assert.Same(low, range.checkdesiredtarget());
		Object.Destroy(low);
		Demo.Play("");
		Assert.Same(range.lastseen, range.checkdesiredtarget());
		Object.Destroy(gone);
		Demo.Play("");
		// unseen only ever held gone; once that is destroyed, unseen gives null rather than its
		// marker.
		Assert.Null((object)unseen.checkdesiredtarget());
	}

	[Fact]
	public void AutomaticWeaponsFireOnceAFirerateOfALongFrameAndTheShotgunNever() {
		Demo.Play("add=1");
		Demo.Play("choose=1");
		// The held key goes straight into CFInput.held for one 0.35-second frame; the shotgun from
		// add=3 then ends at 6 after 20 frames of Fire1.
		CFInput.held.Add("Fire1");
		Engine.Frame(0.35f);
		Assert.Equal(26, Arms.chosenweap.curammo);
		Demo.Play("add=3");
		Demo.Play("choose=2");
		Demo.Play("Fire1 x20");
		Assert.Equal(6, Arms.chosenweap.curammo);
	}

	[Fact]
	public void ReloadNeedsASpentClipAFullClipInReserveAndAGunAndAnEmptyClipFiresNothing() {
		weapon pistol = Arms.allweap[0], knife = Arms.allweap[2];
		// R on a full clip keeps the reserve at 36; 11 in reserve is one short of the 12-round
		// clip, so R fails and Fire1 finds the clip empty.
		Demo.Play("R");
		Assert.Equal(36, pistol.maxammo);
		pistol.curammo = 0;
		pistol.maxammo = 11;
		Demo.Play("R");
		Demo.Play("Fire1");
		Assert.Equal(0, pistol.curammo);
		Assert.Null(GameObject.Find("effecto"));
		// With a one-round clip and reserve, the knife stays unloaded for not being a gun.
		knife.clipsize = knife.maxammo = 1;
		Demo.Play("add=2");
		Demo.Play("choose=1");
		Demo.Play("R");
		Assert.Equal(0, knife.curammo);
	}

	[Fact]
	public void ItemsStackIgnoreUnknownIdsAndTheLastUnitDroppedGoes() {
		PhotonView view = player.GetComponent<PhotonView>();
		// Item 1 three times stacks the smg to 3; ids 6 and -1 add nothing, and drop=5 names no
		// slot.
		view.RPC("gettheitem", PhotonTargets.All, 1);
		view.RPC("gettheitem", PhotonTargets.All, 1);
		view.RPC("gettheitem", PhotonTargets.All, 6);
		Demo.Play("add=1");
		Demo.Play("add=-1");
		Assert.Equal(new[] { "pistol x1", "smg x3" }, Arms.weap.Select(w => w.name + " x" + w.quantity));
		Demo.Play("drop=1");
		Demo.Play("drop=1");
		Demo.Play("drop=5");
		Assert.Equal(1, Arms.weap[1].quantity);
		Demo.Play("drop=1");
		Assert.Single(Arms.weap);
	}

	[Fact]
	public void TheInventoryIsSavedAndLoadedThroughPlayerPrefs() {
		Demo.Play("add=1");
		Demo.Play("add=1");
		Demo.Play("add=4");
		// Build runs without DeleteAll, so the rebuilt player loads what was saved.
		Demo.Build();
		Demo.Play("");
		weapons loaded = GameObject.FindWithTag("Player").GetComponent<weapons>();
		Assert.Equal(new[] { "pistol x1", "smg x2", "logs x1" }, loaded.weap.Select(w => w.name + " x" + w.quantity));
	}

	[Fact]
	public void ThePitchStaysWithinItsLimits() {
		// Looking down stops at 70; looking up stops at 350, 10 degrees above level.
		Demo.Play("MouseY=-1 x40");
		Demo.Play("");
		Near(70, Camera.main.transform.eulerAngles.x);
		Demo.Play("MouseY=1 x80");
		Demo.Play("");
		Near(350, Camera.main.transform.eulerAngles.x);
	}

	[Fact]
	public void TheRagdollSwitchHappensOnceAndABrokenGliderCannotBeBoarded() {
		Of<FlightScript>("glider").gliderBroken = true;
		Demo.Play("MouseX=-1 x18");
		Demo.Play("E");
		Assert.False(Control.gliding);
		// Re-enabling lookAt between the calls shows the second makeragdoll changes nothing.
		Control.makeragdoll();
		player.GetComponent<lookAt>().enabled = true;
		Control.makeragdoll();
		Assert.True(player.GetComponent<lookAt>().enabled);
	}

	[Fact]
	public void ARoamingZombieTurnsAwayFromWhatIsAhead() {
		// Spawned facing +z with the wall 3 units ahead, the zombie turns to a yaw between 1 and
		// 90, toward +x.
		GameObject zombie = PhotonNetwork.Instantiate("zombie", new Vector3(100, 0.1f, 100), Quaternion.identity, 0);
		GameObject wall = new GameObject("wall");
		wall.transform.position = new Vector3(100, 1, 103);
		wall.AddComponent<BoxCollider>().size = new Vector3(4, 4, 1);
		Demo.Play("x5");
		Assert.Equal(1, zombie.GetComponent<aicontroller>().moveDir);
		Assert.InRange(zombie.transform.eulerAngles.y, 1, 90);
	}
}
