[System.Serializable]
public class weapon {
	// The name matches the weapon's model under the player's hand.
	public string name;
	public weapontype weap;
	public int uid;
	public int curammo;
	public int clipsize;
	public int maxammo;
	public int quantity;
	public float firerate;
	public float range;
	public float dmg;
	// Resource name of the shot sound.
	public string shootaudio;
}
