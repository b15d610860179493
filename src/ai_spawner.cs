/*
 * Spawns networked zombies at child spawn points: each frame, any direct child within detectrange
 * of the local Player whose enabledisable has canspawn set gets one zombie, counts it in spawned,
 * and is locked until its own timer reopens it.
 */
using UnityEngine;

public class ai_spawner : MonoBehaviour {
	GameObject player;
	public float detectrange;
	// Use this for initialization
	void Start () {
	
	}
	void Update()
	{
		player = GameObject.FindWithTag ("Player");
		if (!player) {
			return;		
		}
		//check if any children are nearby and can spawn
		foreach (Transform child in gameObject.transform) {
			if((Vector3.Distance(child.position,player.transform.position) <= detectrange)&&child.GetComponent<enabledisable>().canspawn)
			{
				maketheenemy(child.position);
				child.GetComponent<enabledisable>().spawned++;
				child.GetComponent<enabledisable>().canspawn=false;
				
			}	
			
		}

	}

	[RPC]
	public void maketheenemy(Vector3 v)
	{
	
		PhotonNetwork.Instantiate("zombie",v,Quaternion.identity,0);
	}
	
}
