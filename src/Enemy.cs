using UnityEngine;

public class Enemy : MonoBehaviour {

	public GameObject Player;
	public float health;

	[RPC]
	public void getdmg (float dmg)
	{
		health -= dmg;
		if (health <= 0) {
			Destroy (gameObject);
		}
	}
	// Turns the zombie on the player who hit it.
	public void SwitchToAttack ()
	{
		GetComponent<aicontroller> ().alerted (Player);
	}
}
